/*
 * Declares the abstract generic base shared with the hyperlink and image previous buttons, and a
 * sealed object-typed button on top of it. The button's Text reads and writes the component name,
 * and its font attributes become a new instance when null is assigned.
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
    public abstract class BasePreviousButton<T> : ContentBase<T>
    {
        /// <summary>
        /// Protected, so only derived types can construct it; the body adds nothing to the base
        /// constructor.
        /// </summary>
        protected BasePreviousButton()
        {
            return;
        }
    }

    public sealed class SilverPreviousButton : BasePreviousButton<object>
    {
        #region Parameters
        private LabelAttributes buttonFontAttributes;
        #endregion
        #region properties
        [PropertyClassification(1, "Text", new string[] { "Data" })]
        [WritableValue]
        [EmptyStringRule(BreakLevel.BreakOFFlow)]
        public string Text
        {
            get
            {
                // The caption has no storage of its own; editing it renames the component.
                return ComponentName;
            }
            // No "Text" notification is raised here, unlike the hyperlink variant, which raises it
            // explicitly.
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

                // A null assignment is replaced with a new instance, but the getter returns null
                // until the first assignment.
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
