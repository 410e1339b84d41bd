/*
 * Describes a multi-line text input whose text is the base DefaultValue. In the grid it appears as
 * Text, with a long-text editor, while DefaultValue itself is hidden. Turning StaticInput off
 * clears DefaultValue to null.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Components
{
    public class SilverTextArea : DataContentBase<object, string>
    {
        [PropertyClassification(5, "Text", new string[] { "Data" })]
        [LongTextPropertyEditor(70)]
        [PropertyHiddenByValue("StaticInput", true, false)]
        public string Text
        {
            get
            {
                // Null and empty both read as an empty string, so bindings always get a non-null
                // value.
                return !string.IsNullOrEmpty(DefaultValue) ? this.DefaultValue : string.Empty;
            }
            set { this.DefaultValue = value; }
        }

        [PropertyClassification(0, "Static Input", new string[] { "Data" })]
        [WritableValue]
        public override bool StaticInput
        {
            get { return base.StaticInput; }
            set
            {
                base.StaticInput = value;

                // Clearing happens only on false; setting true keeps any existing text.
                if (!value)
                {
                    this.DefaultValue = null;
                }
            }
        }

        [PropertyHidden]
        [WritableValue]
        public override string DefaultValue
        {
            get { return base.DefaultValue; }
            set { base.DefaultValue = value; }
        }
    }
}
