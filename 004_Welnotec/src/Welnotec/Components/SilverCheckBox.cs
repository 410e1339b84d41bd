/*
 * A checkbox data control with a nullable bool value, caption text, font attributes, a translate
 * flag and a three-state option. Unless three-state is on, DefaultValue turns null into false.
 * Translate is persisted by hand through Read and Save, and StaticInput is hidden with its own
 * storage.
 */
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using System;
using Decisions.Silverlight.UI.Utilities;

namespace Welnotec.Components
{
    public sealed class SilverCheckBox : DataContentBase<object, bool?>
    {
        #region Parameters
        /// <summary>
        /// Starts true, and Read keeps it true when the stream has no "Translate" key.
        /// </summary>
        private bool translate = true;
        #endregion

        #region Parameters
        /// <summary>
        /// Null until TextFont is first assigned.
        /// </summary>
        private LabelAttributes CheckBoxFontAttributes;
        #endregion

        #region Properties
        [WritableValue]
        [PropertyClassification(4, "CheckBox Font Attributes", new string[] { "Common" })]
        [PropertyEditor("Welnotec.Editors.LabelAttributesEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        public LabelAttributes TextFont
        {
            get { return CheckBoxFontAttributes; }
            set
            {

                // A null assignment becomes a new LabelAttributes instance, so after any set the
                // getter returns a non-null value.
                if (value == null)
                    CheckBoxFontAttributes = new LabelAttributes();
                else
                    CheckBoxFontAttributes = value;
                OnPropertyChanged("TextFont");
            }
        }

        private string text;
        [PropertyClassification(5, "Text", new string[] { "Data" })]
        [WritableValue]
        public string Text
        {
            get { return text; }
            set
            {
                // No equality check; every assignment raises "Text".
                text = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Not marked WritableValue; it is saved and restored only through the Read and Save
        /// overrides below.
        /// </summary>
        [PropertyClassification(40, "Translate Text", new string[] { "Data" })]
        public bool Translate
        {
            get { return translate; }
            set { this.ChangeProperty(ref translate, value, "Translate"); }
        }

        private bool isThreeState;
        [WritableValue]
        [PropertyClassification(6, "Is Three State", new string[] { "Data" })]
        public bool IsThreeState
        {
            get { return isThreeState; }
            set
            {
                // This flag changes what DefaultValue returns, but only "IsThreeState" is raised
                // here.
                isThreeState = value;
                OnPropertyChanged("IsThreeState");
            }
        }

        [PropertyHidden]
        [WritableValue]
        public override bool? DefaultValue
        {
            // Example: with three-state off, a stored null reads as false. The setter keeps null
            // as given, so switching three-state on again exposes that null.
            get => IsThreeState ? base.DefaultValue : base.DefaultValue ?? false;
            set => base.DefaultValue = value;
        }

        [PropertyHidden]
        public override bool StaticInput { get; set; }
        #endregion

        #region Read/Write
        public override void Read(ReadStream stream)
        {
            base.Read(stream);
            // A missing key leaves Translate at its current value.
            if (stream.ContainsValue("Translate"))
                Translate = stream.GetValue<bool>("Translate");
        }

        public override void Save(WriteStream stream)
        {
            base.Save(stream);
            stream.Add("Translate", Translate);
        }
        #endregion
    }
}
