/*
 * A button component whose Text, OutcomePathName and ComponentName are kept in step. When
 * SyncTextAndPath is on, setting the outcome name copies it into Text and setting Text copies it
 * back. A component name of the form "Button: X" sets the outcome name to X. When the old name
 * matched the old outcome, a new outcome name renames the component. The cycles stop because
 * ChangeProperty reports no change for an equal value. Read restores the sync flag before Text and
 * OutcomePathName, so their setters sync according to the stored flag. Save writes only the raw
 * fields, not the values the getters fall back to.
 */
using System.Runtime.CompilerServices;
using Decisions.Silverlight.UI.Forms;
using TorveNor;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer;
using Decisions.Silverlight.UI.Utilities;
using TorveNor.Utilities.validation.Rules;

namespace Welnotec.Components
{
    [Writable]
    public sealed class SilverButton : ContentBase<object>
    {
        #region Parameters
        /// <summary>
        /// Starts true, and a stream without a "Translate" key leaves it true.
        /// </summary>
        private bool translate = true;
        private bool needsConfirm = false;
        private string confirmMessage = string.Empty;

        /// <summary>
        /// Starts true for new buttons; Read sets it false when the stream has no "syncText" key.
        /// </summary>
        private bool syncTextAndPath = true;

        private LabelAttributes buttonFontAttributes;
        private string dataName;
        private bool dataNameRequired;
        private bool specifyVisibility;
        private string visiblityDataName;

        /// <summary>
        /// May stay blank, in which case the getter falls back to ComponentName.
        /// </summary>
        private string outcomePathName;
        /// <summary>
        /// used for accept/good outcome name
        /// </summary>
        [OutcomePathNameValidation]
        [PropertyClassification(10, "Outcome Name", new string[] { "Data" })]
        [WritableValue]
        public string OutcomePathName
        {
            get
            {
                // Example: with a blank outcome name and ComponentName "Button: Save", this
                // returns "Button: Save".
                if (string.IsNullOrWhiteSpace(outcomePathName))
                {
                    return ComponentName;
                }
                return outcomePathName;
            }
            set
            {
                // Captured before ChangeProperty overwrites the field, so the rename check below
                // compares against the old outcome name.
                string prev = outcomePathName;
                // only update if changed
                if (this.ChangeProperty( ref outcomePathName, value, "OutcomePathName"))
                {
                    // The Text setter calls back into OutcomePathName with the same string, and
                    // ChangeProperty reports no change, which ends the loop.
                    if (SyncTextAndPath)
                        Text = outcomePathName;

                    // Example: prev "Save", ComponentName "Button: Save", new value "Submit" gives
                    // "Button: Submit". A name the user edited to something else is left alone.
                    if (this.ComponentName == prev || this.ComponentName == string.Format("Button: {0}", prev))
                        this.ComponentName = string.Format("Button: {0}", outcomePathName);
                }
            }
        }

        private string text;
        [EmptyStringRule(BreakLevel.BreakOFFlow)]
        [PropertyHiddenByValue("DataNameRequired", true, true)]
        [PropertyClassification(30, "Text", new string[] { "Data" })]
        [WritableValue]
        public string Text
        {
            get
            {
                // In data-name mode the stored text is ignored. DataName "Title" shows "[Title]",
                // and a blank name shows "[n/a]".
                if (DataNameRequired)
                    return string.Format("[{0}]", string.IsNullOrWhiteSpace(dataName) ? "n/a" : dataName);
                // The fallback chains: a blank text gives the outcome name, which in turn may give
                // ComponentName.
                if (string.IsNullOrWhiteSpace(text))
                    return OutcomePathName;
                return text;
            }
            set
            {
                // The copy happens only when the stored text actually changed and sync is on.
                if (this.ChangeProperty(ref text, value, "Text") && SyncTextAndPath)
                    OutcomePathName = text;
            }
        }

        /// <summary>
        /// Not marked WritableValue; Read and Save persist it by hand under "Translate".
        /// </summary>
        [PropertyClassification(40, "Translate Text", new string[] { "Data" })]
        public bool Translate
        {
            get { return translate; }
            set { this.ChangeProperty(ref translate, value, "Translate"); }
        }
        #region visibility
        [WritableValue]
        [PropertyClassification(30, "Data Name", new string[] { "Data" })]
        [PropertyHiddenByValue("DataNameRequired", true, false)]
        public string DataName
        {
            get => dataName ?? string.Empty;
            // Null is stored as empty. "Text" is passed as well because the Text getter depends on
            // this value in data-name mode.
            set => this.ChangeProperty(ref dataName, value ?? string.Empty, "DataName", "Text");
        }

        [WritableValue]
        [PropertyClassification(20, "Text from Data Name", new string[] { "Data" })]
        public bool DataNameRequired
        {
            get => dataNameRequired;
            // "Text" is also passed because this flag switches the Text getter between the stored
            // text and the bracketed data name.
            set => this.ChangeProperty(ref dataNameRequired, value, "DataNameRequired", "Text");
        }

        [WritableValue]
        [PropertyClassification(50, "Specify Visibility", new string[] { "Data" })]
        public bool SpecifyVisibility
        {
            get => specifyVisibility;
            set => this.ChangeProperty(ref specifyVisibility, value, "SpecifyVisibility");
        }

        [PropertyHiddenByValue("SpecifyVisibility", false)]
        [PropertyClassification(60, "Visibility Data Name", new string[] { "Data" })]
        [WritableValue]
        public string VisiblityDataName
        {
            get => visiblityDataName ?? string.Empty;
            // Like DataName, null is normalised to an empty string on write and on read.
            set => this.ChangeProperty(ref visiblityDataName, value ?? string.Empty, "VisiblityDataName");
        }
        #endregion
        [PropertyEditor("Welnotec.Editors.LabelAttributesEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [WritableValue]
        [PropertyClassification(2, "Button Font Attributes", new string[] { "Common" })]
        public LabelAttributes TextFont
        {
            get { return buttonFontAttributes; }
            set
            {

                // A null assignment is replaced with a new LabelAttributes. Before any assignment,
                // though, the field and the getter are null.
                if (value == null)
                    buttonFontAttributes = new LabelAttributes();
                else
                    buttonFontAttributes = value;
                OnPropertyChanged("TextFont");
            }
        }
        #endregion

        #region UI
        [WritableValue]
        [PropertyClassification(0, "Name", new string[] { "Common" })]
        public override string ComponentName
        {
            get { return base.ComponentName; }
            set
            {
                // The base name is set before the prefix check, so the check reads the new value.
                base.ComponentName = value;
                // while writing if path is set, override with the new path
                if (ComponentName != null && ComponentName.StartsWith("Button: "))
                {
                    OutcomePathName = ComponentName.Substring("Button: ".Length);
                }
            }
        }
        #endregion

        #region Properties

        [WritableValue]
        [PropertyClassification(10, "Needs Confirmation", new string[] { "Action Confirmation" })]
        public bool NeedsConfirm
        {
            get { return needsConfirm; }
            set
            {
                // Equal values return early, so no notification is raised for them.
                if (needsConfirm == value)
                    return;

                needsConfirm = value;
                OnPropertyChanged("NeedsConfirm");
            }
        }

        /// <summary>
        /// The attribute ties this message's visibility to NeedsConfirm.
        /// </summary>
        [PropertyHiddenByValue("NeedsConfirm", false, true)]
        [WritableValue]
        [PropertyClassification(20, "Confirmation Message", new string[] { "Action Confirmation" })]
        public string ConfirmationMessage
        {
            get { return confirmMessage; }
            set
            {
                if (confirmMessage == value)
                    return;

                confirmMessage = value;
                OnPropertyChanged("ConfirmationMessage");
            }
        }
        #endregion

        #region Read/Write
        public override void Read(ReadStream stream)
        {
            // The base state is read first, so ComponentName is already restored when the outcome
            // fallback needs it.
            base.Read(stream);
            // This must come before Text and OutcomePathName because their setters copy into each
            // other only when sync is on. Because the field starts true, reading true changes
            // nothing and copies nothing.
            if (stream.ContainsValue("syncText"))
                SyncTextAndPath = stream.GetValue<bool>("syncText");
            else
                SyncTextAndPath = false;

            // With sync on, this also sets OutcomePathName. A stored "OutcomePathName" read next
            // then takes precedence, which re-syncs Text.
            if (stream.ContainsValue("Text"))
                Text = stream.GetValue<string>("Text");

            if (stream.ContainsValue("OutcomePathName"))
                OutcomePathName = stream.GetValue<string>("OutcomePathName");

            if (stream.ContainsValue("Translate"))
                Translate = stream.GetValue<bool>("Translate");
        }
        public override void Save(WriteStream stream)
        {
            base.Save(stream);
            // Blank fields are omitted, so they read back as unset and the getters' fallbacks
            // apply again.
            if (!string.IsNullOrWhiteSpace(text))
                stream.Add("Text", text);

            if (!string.IsNullOrWhiteSpace(outcomePathName))
                stream.Add("OutcomePathName", outcomePathName);

            // These two values are written unconditionally, so a saved button always carries the
            // "syncText" key.
            stream.Add("syncText", syncTextAndPath);
            stream.Add("Translate", Translate);

        }

        #endregion

        [PropertyClassification(40, "Sync Text with Outcome Name", new string[] { "Data" })]
        [PropertyHiddenByValue("DataNameRequired", true, true)]
        public bool SyncTextAndPath
        {
            get
            {
                return syncTextAndPath;
            }
            set
            {
                // Turning sync on copies the current outcome name into Text; turning it off leaves
                // both values as they are.
                if (this.ChangeProperty(ref syncTextAndPath, value, "SyncTextAndPath") && syncTextAndPath)
                {
                    Text = OutcomePathName;
                }
            }
        }
    }

}
