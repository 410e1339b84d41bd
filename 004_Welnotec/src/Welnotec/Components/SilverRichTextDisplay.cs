/*
 * Describes a rich-text display whose content comes either from static XmlText or from a named
 * input (DataName). Both properties carry a PropertyHiddenByValue rule keyed on StaticInput with
 * opposite third arguments, so their visibility in the grid flips with StaticInput. Turning
 * StaticInput off clears XmlText through its setter, so the XmlText notification fires before the
 * StaticInput one.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;

namespace Welnotec.Components
{
    public class SilverRichTextDisplay : ContentBase<object>
    {
        private string dataName;
        private bool staticInput;
        private string xmlText;

        [PropertyClassification(2, "Input Data Name", new string[] { "Data" })]
        [WritableValue]
        [PropertyHiddenByValue("StaticInput", true, true)]
        public string DataName
        {
            get
            {
                // Null is turned into an empty string on both get and set, so this getter never
                // returns null.
                return this.dataName ?? string.Empty;
            }
            set
            {
                this.dataName = value ?? string.Empty;
                this.OnPropertyChanged("DataName");
            }
        }

        [PropertyHiddenByValue("StaticInput", true, false)]
        [RichTextInputEditor(true)]
        [WritableValue]
        [PropertyClassification(2, "Rich Text", new string[] { "Data" })]
        public string XmlText
        {
            get
            {
                return this.xmlText;
            }
            set
            {
                this.xmlText = value;
                this.OnPropertyChanged("XmlText");
            }
        }

        [PropertyClassification(1, "Static Input", new string[] { "Data" })]
        [WritableValue]
        public virtual bool StaticInput
        {
            get
            {
                return this.staticInput;
            }
            set
            {
                this.staticInput = value;

                // reset XmlText if StaticInput is disabled
                if (!this.staticInput)
                    this.XmlText = null;

                // Raised last, after any XmlText reset, so listeners see the new flag and the
                // cleared text together.
                this.OnPropertyChanged("StaticInput");
            }
        }
    }
}
