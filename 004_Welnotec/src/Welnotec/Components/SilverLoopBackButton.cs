/*
 * Declares an abstract generic base with an empty protected constructor, and a sealed object-typed
 * subclass of it. In the subclass, Text reads and writes the component name, and the font
 * attributes become a new instance when null is assigned.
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
    public abstract class BaseLoopBackButton<T> : ContentBase<T>
    {
        /// <summary>
        /// Protected, so only derived types can construct it; the body does nothing beyond the base
        /// constructor.
        /// </summary>
        protected BaseLoopBackButton()
        {
            return;
        }
    }

    public sealed class SilverLoopBackButton : BaseLoopBackButton<object>
    {
        #region Parameters
        private LabelAttributes buttonFontAttributes;
        #endregion
        #region properties
        [WritableValue]
        [PropertyClassification(1, "Text", new string[] { "Data" })]
        [EmptyStringRule(BreakLevel.BreakOFFlow)]
        public string Text
        {
            get
            {
                // The caption has no field of its own and is always the component name.
                return ComponentName;
            }
            // No "Text" notification is raised here; any notification comes from the base
            // ComponentName setter.
            set { ComponentName = value; }
        }

        [WritableValue]
        [PropertyClassification(2, "Button Font Attributes", new string[] { "Common" })]
        [PropertyEditor("Welnotec.Editors.LabelAttributesEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        public LabelAttributes TextFont
        {
            get { return buttonFontAttributes; }
            set
            {

                // A null assignment becomes a new LabelAttributes; before any assignment the
                // getter still returns null.
                if (value == null)
                    buttonFontAttributes = new LabelAttributes();
                else
                    buttonFontAttributes = value;
                OnPropertyChanged("TextFont");
            }
        }

        #endregion

    }
}
