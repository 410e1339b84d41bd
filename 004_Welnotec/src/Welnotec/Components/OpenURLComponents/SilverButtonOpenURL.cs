/*
 * Design-time settings for an open-URL button with a caption and font. The caption is not stored
 * in a field of its own but reads and writes ComponentName, so renaming the component changes the
 * button text too. The font property substitutes a default LabelAttributes object when given null.
 */
namespace Welnotec.Components.OpenURLComponents
{
    public class SilverButtonOpenURL : BaseOpenURL<object>
    {
        [TorveNor.Design.Properties.PropertyClassification(1, "Text", "Common")]
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        [TorveNor.Utilities.validation.Rules.EmptyStringRule(TorveNor.BreakLevel.Warning)]
        public string Text
        {
            // Text and ComponentName are one value; this setter raises no change event of its own.
            get { return this.ComponentName;}
            set { this.ComponentName = value; }
        }
        [TorveNor.Design.Properties.PropertyClassification(2, "Button Font Attributes", "Common")]
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        [TorveNor.Design.Properties.PropertyEditor("Welnotec.Editors.LabelAttributesEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        public Decisions.Silverlight.UI.Utilities.LabelAttributes TextFont
        {
            get{
                return this.buttonFontAttributes;
            }
            set { 
                // After any set the getter cannot return null, because null is swapped for a new
                // default object; before the first set the field is still null.
                if (value == null)
                     this.buttonFontAttributes = new Decisions.Silverlight.UI.Utilities.LabelAttributes();
                else this.buttonFontAttributes = value;
                this.OnPropertyChanged("TextFont");
            } 
        }
        private Decisions.Silverlight.UI.Utilities.LabelAttributes buttonFontAttributes;

    }
}
