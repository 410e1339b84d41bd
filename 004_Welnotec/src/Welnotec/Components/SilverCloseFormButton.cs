/*
 * Holds the design-time settings of a form button that closes the form: its caption, font, whether
 * the caption is translated, and an optional confirmation prompt. The caption is not stored here
 * but forwarded to the inherited ComponentName. Most properties are marked WritableValue, while
 * Translate is written and read by its own key in Save and Read. The confirmation setters skip
 * notification when the value is unchanged.
 */
using System;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Providers;
using Decisions.Silverlight.UI.Utilities;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Form;
using TorveNor.ServiceLayer;
using TorveNor.Utilities.validation.Rules;
using TorveNor.Design.Form.Validation.Rules;
using TorveNor.Design.Properties.Validation.Rules;
using TorveNor.ServiceLayer.Utilities;
using TorveNor;
using TorveNor.Design.Validation.Rules;
using Decisions.Silverlight;
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Welnotec.Components
{
    public sealed class SilverCloseFormButton : ContentBase<Object>
    {
        private LabelAttributes buttonFontAttributes;

        [PropertyClassification(1, "Text", new string[] { "Data" })]
        [WritableValue()]
        [EmptyStringRule(BreakLevel.Fatal)]
        public String Text
        {
            // An empty caption is flagged at the Fatal break level by the EmptyStringRule above.
            get { return ComponentName; }
            set { ComponentName = value; }
        }

        [PropertyClassification(2, "Button Font Attributes", new string[] { "Common" })]
        [WritableValue()]
        [PropertyEditor("Welnotec.Editors.LabelAttributesEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        public LabelAttributes TextFont
        {
            get { return buttonFontAttributes; }
            set
            {
                // Setting null stores a fresh LabelAttributes, so once the setter has run the
                // getter never returns null; before any set the field is still null.
                if (value == null)
                    buttonFontAttributes = new LabelAttributes();
                else
                    buttonFontAttributes = value;

                OnPropertyChanged("TextFont");
            }
        }

        /// <summary>
        /// Defaults to true, so the caption is translated unless turned off.
        /// </summary>
        private bool translate = true;

        [PropertyClassification(40, "Translate Text", new string[] { "Data" })]
        public bool Translate
        {
            get { return translate; }
            set { this.ChangeProperty<bool>(ref this.translate, value, "Translate"); }
        }

        private bool needsConfirm = false;
        [PropertyClassification(10, "Needs Confirmation", new string[] { "Action Confirmation" })]
        [WritableValue()]
        public bool NeedsConfirm
        {
            get { return needsConfirm; }
            set
            {
                // Returning early on an equal value avoids raising a change event that would make
                // listeners refresh for nothing.
                if (needsConfirm == value) return;
                needsConfirm = value;
                OnPropertyChanged("NeedsConfirm");
            }
        }

        private String confirmMessage = string.Empty;
        /// <summary>
        /// The message editor's visibility is tied to the value of NeedsConfirm.
        /// </summary>
        [PropertyClassification(20, "Confirmation Message", new string[] { "Action Confirmation" })]
        [PropertyHiddenByValue("NeedsConfirm", false, true)]
        [WritableValue()]
        public String ConfirmationMessage
        {
            get { return confirmMessage; }
            set
            {
                // String equality compares contents, so assigning an equal text raises no event.
                if (confirmMessage == value) return;
                confirmMessage = value;
                OnPropertyChanged("ConfirmationMessage");
            }
        }

        /// <summary>
        /// Base data is restored first; Translate is read only when its key is present, so a stored
        /// configuration without it keeps the default true.
        /// </summary>
        public override void Read(TorveNor.Design.ConfigurationStorage.ReadStream stream)
        {
            base.Read(stream);
            if (stream.ContainsValue("Translate"))
                Translate = stream.GetValue<bool>("Translate");
        }

        /// <summary>
        /// Translate has no WritableValue attribute, so it is written here under its own key to
        /// match the lookup in Read.
        /// </summary>
        public override void Save(TorveNor.Design.ConfigurationStorage.WriteStream stream)
        {
            base.Save(stream);
            stream.Add("Translate", Translate);
        }

    }

}
