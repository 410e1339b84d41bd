/*
 * Describes a start-flow button whose caption is the component name and whose font is set through
 * a label-attributes editor. Text forwards to ComponentName, so renaming the button renames the
 * component, and an empty-string validation rule is attached to it.
 */
using System;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Components
{
    public class SilverStartFlowButton : BaseStartFlowButton<object>
    {
        private Decisions.Silverlight.UI.Utilities.LabelAttributes buttonFontAttributes;

        [WritableValue]
        [PropertyClassification(0, "Text", new string[] { "Common" })]
        [TorveNor.Utilities.validation.Rules.EmptyStringRule(default(TorveNor.BreakLevel))]
        public string Text
        {
            get { return this.ComponentName; }
            set { this.ComponentName = value; }
        }

        [PropertyClassification(2, "Button Font Attributes", new string[] { "Common" })]
        [WritableValue]
        [PropertyEditor("Welnotec.Editors.LabelAttributesEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        public Decisions.Silverlight.UI.Utilities.LabelAttributes TextFont
        {
            get
            {
                return this.buttonFontAttributes;
            }
            set
            {
                // A null assignment is replaced by a new default LabelAttributes, so the field is
                // non-null after any set; before the first set it can still be null.
                if (value == null)
                    this.buttonFontAttributes = new Decisions.Silverlight.UI.Utilities.LabelAttributes();
                else
                    this.buttonFontAttributes = value;

                this.OnPropertyChanged("TextFont");
            }
        }
    }
}
