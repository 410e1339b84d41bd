/*
 * Holds the designer settings of a hyperlink-style button: its display text, an outcome path name,
 * a font, a translation flag and an optional confirmation prompt. Text, OutcomePathName and
 * ComponentName are linked. With SyncTextAndPath on, setting either Text or OutcomePathName copies
 * it into the other, and a component name of the form "Link: X" is kept in step with outcome name
 * X in both directions. Blank Text or OutcomePathName falls back to ComponentName. Read and Save
 * persist only the sync flag and the translation flag beyond what the base class handles.
 */
using System;
using TorveNor;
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
    public sealed class SilverHyperlinkButton : ContentBase<object>
    {
        [PropertyClassification(30, "Text", "Data")]
        [WritableValue]
        [EmptyStringRule(BreakLevel.Level1)]
        public string Text
        {
            get
            {
                //'ve end up using IsNullOrWhiteSpace here because a NULL OutcomePath with SyncText true results in a stack overflow of endless property calls
                if (string.IsNullOrWhiteSpace(text))
                    return this.ComponentName;
                return this.text;
            }
            set
            {
                // The copy to OutcomePathName happens only when ChangeProperty reports a change.
                // When OutcomePathName's setter copies back the same value, that report is false
                // and the pair stops.
                if (this.ChangeProperty(ref text, value, "Text") && SyncTextAndPath)
                {
                    OutcomePathName = text;
                }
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


        [OutcomePathNameValidation]
        [WritableValue]
        [PropertyClassification(10, "Outcome Name", "Data")]
        public string OutcomePathName
        {
            get
            {
                //ve end up using IsNullOrWhiteSpace here because otherwise Sync Outcome Path name and Text results in a neverending property recursion
                if (string.IsNullOrWhiteSpace(outcomePathName))
                    return this.ComponentName;
                return this.outcomePathName;
            }
            set
            {
                
                // The old value is kept so the component name can be recognised as either that
                // value or "Link: " plus it. Example: renaming the outcome from A to B turns
                // ComponentName "Link: A" or "A" into "Link: B", while a custom name such as "Save
                // button" is left alone.
                string oldValue = outcomePathName;
                if (this.ChangeProperty(ref this.outcomePathName, value, "OutcomePathName"))
                {
                    if (SyncTextAndPath)
                        Text = outcomePathName;

                    if (!string.IsNullOrWhiteSpace(outcomePathName) && (ComponentName == oldValue || ComponentName == string.Format("Link: {0}", oldValue)))
                        ComponentName = string.Format("Link: {0}", OutcomePathName);
                }
            }
        }

        private bool syncTextAndPath = true;

        private bool translate = true;


        [PropertyClassification(40, "Sync Text with Outcome Name", "Data")]
        public bool SyncTextAndPath
        {
            get
            {
                return syncTextAndPath;
            }
            set
            {
                // Turning sync on copies the current OutcomePathName, which may be the
                // ComponentName fallback, into Text. Turning it off copies nothing.
                if (this.ChangeProperty(ref this.syncTextAndPath, value, "SyncTextAndPath") && syncTextAndPath)
                {
                    Text = OutcomePathName;
                }
            }
        }

        [PropertyClassification(0, "Name", "Common")]
        [WritableValue]
        public override string ComponentName
        {
            get
            {
                return base.ComponentName;
            }
            set
            {
                base.ComponentName = value;
                // A name beginning with "Link: " drives the outcome name; for example, "Link:
                // Next" sets OutcomePathName to "Next". A null name is skipped.
                if (this.ComponentName != null && this.ComponentName.StartsWith("Link: "))
                {
                    this.OutcomePathName = this.ComponentName.Substring("Link: ".Length);
                }
            }
        }

        private LabelAttributes buttonFontAttributes;

        [WritableValue]
        [PropertyEditor("Welnotec.Editors.LabelAttributesEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [PropertyClassification(2, "Button Font Attributes", "Common")]
        public LabelAttributes TextFont
        {
            get
            {
                return buttonFontAttributes;
            }
            set
            {
                // A null assignment is replaced by a new LabelAttributes, so after any set the
                // getter never returns null. Before the first set the field is still null.
                if (value == null)
                    this.buttonFontAttributes = new LabelAttributes();
                else
                    this.buttonFontAttributes = value;
                OnPropertyChanged("TextFont");
            }
        }

        [WritableValue]
        [PropertyClassification(10, "Needs Confirmation", "Action Confirmation")]
        public bool NeedsConfirm
        {
            get { return needsConfirm; }
            set
            {
                // Equal values are ignored, so listeners only hear about real changes.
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

        private string confirmMessage = string.Empty;

        private string outcomePathName;

        private string text;

        public override void Read(ReadStream stream)
        {
            base.Read(stream);
            // Data saved without the "syncText" key loads with sync switched off, not with the
            // true default of a new instance.
            if (stream.ContainsValue("syncText"))
                SyncTextAndPath = stream.GetValue<bool>("syncText");
            else
                SyncTextAndPath = false;
            // A missing "Translate" key keeps the current value, which is true for a fresh
            // instance.
            if (stream.ContainsValue("Translate"))
                Translate = stream.GetValue<bool>("Translate");
            
        }

        public override void Save(WriteStream stream)
        {
            base.Save(stream);
            // The sync flag is stored under "syncText", the key Read looks for.
            stream.Add("syncText", syncTextAndPath);
            stream.Add("Translate", Translate);
        }
    }
}
