/*
 * A previous-button variant whose Text is an alias for the component name. Both setters raise
 * notifications for "ComponentName" and "Text", so a change through either property is reported
 * under both names. Font attributes are replaced with a new instance when null is assigned.
 */
using Decisions.Silverlight.UI.Forms;
using TorveNor;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.Image;
using Decisions.Silverlight.UI.Utilities;
using TorveNor.Utilities.validation.Rules;

namespace Welnotec.Components
{
    public sealed class SilverHyperLinkPreviousButton : BasePreviousButton<object>
    {
        #region Properties
        [EmptyStringRule(BreakLevel.ContinueFlow)]
        [WritableValue]
        [PropertyClassification(1, "Text", new string[] { "Common" })]
        public string Text
        {
            get
            {
                // No field of its own; the caption is always the base component name.
                return ComponentName; 
            }
            set
            {
                // This goes through the ComponentName declared below, whose setter already raises
                // both notifications, so they are raised again just after.
                ComponentName = value;
                OnPropertyChanged("ComponentName");
                OnPropertyChanged("Text");
            }
        }

        [WritableValue]
        [PropertyClassification(0, "Name", new string[] { "Common" })]
        public new string ComponentName
        {
            get
            {
                return base.ComponentName;
            }
            set
            {
                base.ComponentName = value;
                OnPropertyChanged("ComponentName");
                OnPropertyChanged("Text");
            }
        }
        #endregion

        #region Parameters
        private LabelAttributes buttonFontAttributes;
        #endregion

        [PropertyClassification(2, "Button Font Attributes", new string[] { "Common" })]
        [WritableValue]
        [PropertyEditor("Welnotec.Editors.LabelAttributesEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        public LabelAttributes TextFont
        {
            get { return buttonFontAttributes; }
            set
            {

                // A null assignment becomes a new LabelAttributes; before any assignment the
                // getter returns null.
                if (value == null)
                    buttonFontAttributes = new LabelAttributes();
                else
                    buttonFontAttributes = value;
                OnPropertyChanged("TextFont");
            }
        }
    }
}
