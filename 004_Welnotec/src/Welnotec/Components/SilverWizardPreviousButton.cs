/*
 * Design-time settings for a wizard previous button with a caption and a font. The caption is
 * ComponentName under another name, and an empty caption is reported as an Error by the rule on
 * Text.
 */
namespace Welnotec.Components
{
    [TorveNor.Design.ConfigurationStorage.Attributes.Writable]
    public sealed class SilverWizardPreviousButton : ContentBase<object>
    {
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        [TorveNor.Design.Properties.PropertyClassification(1, "Text", "Data")]
        [TorveNor.Utilities.validation.Rules.EmptyStringRule(TorveNor.BreakLevel.Error)]
        public string Text
        {
            // No change event is raised here; the caption is whatever ComponentName holds.
            get { return this.ComponentName; }
            set { this.ComponentName = value; }
        }
        [TorveNor.Design.Properties.PropertyClassification(2, "Button Font Attributes", "Common")]
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        [TorveNor.Design.Properties.PropertyEditor("Welnotec.Editors.LabelAttributesEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        public Decisions.Silverlight.UI.Utilities.LabelAttributes TextFont
        {
            get{return this.buttonFontAttributes;}
            set { 
                // A null value becomes a new default LabelAttributes, so once the setter has run
                // the getter does not return null.
                if (value == null)
                     this.buttonFontAttributes = new Decisions.Silverlight.UI.Utilities.LabelAttributes();
                else this.buttonFontAttributes = value;
                this.OnPropertyChanged("TextFont");
            } 
        }
        private Decisions.Silverlight.UI.Utilities.LabelAttributes buttonFontAttributes = null;
    }
}
