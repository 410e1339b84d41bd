namespace Welnotec.Components
{
    /// <summary>
    /// Design-time settings for a wizard next button; its outcome name is stored in ComponentName
    /// and its done text in its own field.
    /// </summary>
    [TorveNor.Design.ConfigurationStorage.Attributes.Writable]
    public sealed class SilverWizardNextButton : ContentBase<object>
    {
        [Decisions.Silverlight.UI.Forms.OutcomePathNameValidation]
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        [TorveNor.Design.Properties.PropertyClassification(1, "Outcome Name", "Data")]
        public string OutcomePathName
        {
            // Reads and writes ComponentName, which the outcome validation checks.
            get { return this.ComponentName; }
            set { this.ComponentName = value; }
        }
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        [TorveNor.Design.Properties.PropertyClassification(1, "Text", "Data")]
        [TorveNor.Utilities.validation.Rules.EmptyStringRule(TorveNor.BreakLevel.Error)]
        public string NextCaption
        {
            get { return this.nextCaption; }
            set { this.nextCaption = value; }
        }
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        [TorveNor.Design.Properties.PropertyClassification(1, "Done Text", "Data")]
        [TorveNor.Utilities.validation.Rules.EmptyStringRule(TorveNor.BreakLevel.Error)]
        public string DoneText
        {
            // Held apart from OutcomePathName, so the two properties can hold different values;
            // until set, it reads as the outcome name.
            get { return this.doneText ?? this.ComponentName; }
            set { this.doneText = value; }
        }
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        [TorveNor.Design.Properties.PropertyClassification(2, "Button Font Attributes", "Common")]
        [TorveNor.Design.Properties.PropertyEditor("Welnotec.Editors.LabelAttributesEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        public Decisions.Silverlight.UI.Utilities.LabelAttributes TextFont
        {
            get{return this.buttonFontAttributes;}
            set { 
                // A null assignment is replaced with a fresh LabelAttributes, so after any set the
                // getter never returns null. Before the first set it still returns null, because
                // the field starts as null.
                if (value == null)
                     this.buttonFontAttributes = new Decisions.Silverlight.UI.Utilities.LabelAttributes();
                else this.buttonFontAttributes = value;
                this.OnPropertyChanged("TextFont");
            } 
        }
        /// <summary>
        /// Defaults to "Next", so an unset caption still passes the empty-string rule.
        /// </summary>
        private string nextCaption="Next";
        private string doneText;
        private Decisions.Silverlight.UI.Utilities.LabelAttributes buttonFontAttributes = null;
    }
}
