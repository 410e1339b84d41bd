/*
 * Describes a rich-text input component that takes its typed value from the data-content base and
 * adds an XmlText property edited through a rich-text editor. Each XmlText assignment raises a
 * change notification so bound views refresh. DefaultValue is hidden from the grid and kept in
 * this class's own field instead of the base's.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;

namespace Welnotec.Components
{
    public class SilverRichTextBox : DataContentBase<object, string>
    {
        private string xmlText;

        private string defaultValue;
        [PropertyHidden]
        public override string DefaultValue { get => defaultValue; set => defaultValue = value; }

        [WritableValue]
        [PropertyClassification(1, "RichText", new string[] { "Data" })]
        [PropertyHiddenByValue("StaticInput", true, false)]
        [RichTextInputEditor(true)]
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
    }
}
