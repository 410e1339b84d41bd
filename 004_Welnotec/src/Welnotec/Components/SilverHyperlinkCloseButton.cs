/*
 * Holds the designer settings of a close button shown as a link: display text, a translation flag
 * and an optional confirmation prompt. Text is only a second view of ComponentName, so renaming
 * one renames the other. Read and Save add just the Translate flag to what the base class
 * persists.
 */
using System;
using TorveNor.Design.Form;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using Decisions.Silverlight.UI.Utilities;
using Decisions.Silverlight.UI.Forms;
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Utilities.validation.Rules;
using TorveNor.Design.ConfigurationStorage;

namespace Welnotec.Components
{
    public class SilverHyperlinkCloseButton : ContentBase<object>
    {
        [WritableValue]
        [PropertyClassification(5, "Text", "Data")]
        public string Text
        {
            get
            {
                return this.ComponentName;
            }
            set
            {
                this.ComponentName = value;
            }
        }

        [PropertyClassification(40, "Translate Text", "Data")]
        public bool Translate
        {
            get
            {
                return translate;
            }
            set
            {
                this.ChangeProperty(ref translate, value, "Translate");
            }
        }

        /// <summary>
        /// New buttons translate their text unless this is set otherwise.
        /// </summary>
        private bool translate = true;


        [PropertyClassification(10, "Needs Confirmation", "Action Confirmation")]
        [WritableValue]
        public bool NeedsConfirm
        {
            get { return needsConfirm; }
            set
            {
                // Setting the current value again returns early with no notification.
                if (needsConfirm == value) return;
                needsConfirm = value;
                OnPropertyChanged("NeedsConfirm");
            }
        }

        private bool needsConfirm = false;

        [WritableValue]
        [PropertyClassification(20, "Confirmation Message", "Action Confirmation")]
        [PropertyHiddenByValue("NeedsConfirm", false, true)]
        public string ConfirmationMessage
        {
            get { return confirmMessage; }
            set
            {
                if (confirmMessage == value) return;
                confirmMessage = value;
                OnPropertyChanged("ConfirmationMessage");
            }
        }

        /// <summary>
        /// The message starts empty rather than null, so it is never null unless null is assigned.
        /// </summary>
        private string confirmMessage = string.Empty;

        public override void Read(ReadStream stream)
        {
            base.Read(stream);
            // Without a stored "Translate" key the flag keeps its value, which is true for a new
            // instance.
            if (stream.ContainsValue("Translate"))
                Translate = stream.GetValue<bool>("Translate");

        }

        public override void Save(WriteStream stream)
        {
            base.Save(stream);
            // Stored under the same key that Read checks for.
            stream.Add("Translate", Translate);
        }
    }
}
