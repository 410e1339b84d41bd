/*
 * A text block whose displayed text is either typed text or a bracketed placeholder for a data
 * name. The choice depends on DataNameRequired. Both DataName and Text are tied to
 * DataNameRequired through hide-by-value attributes with different last arguments.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Components
{
    public class SilverLabel : SilverTextBlock
    {
        private string text;

        private string dataName;
        private bool dataNameRequired;
        private TextBehaviour textBehaviour;

        [PropertyClassification(4, "Text Behaviour", new string[] { "Common" })]
        [WritableValue]
        public TextBehaviour TextBehaviour
        {
            get { return this.textBehaviour; }
            set
            {
                this.textBehaviour = value;
                this.OnPropertyChanged("TextBehaviour");
            }
        }

        [PropertyClassification(2, "Data Name", new string[] { "Data" })]
        [PropertyHiddenByValue("DataNameRequired", true, false)]
        [WritableValue]
        [PropertyEditor("Welnotec.Designers.Forms.Editors.FormDataPickerEditor, welnotec.designer, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        public string DataName
        {
            // Null is normalised to an empty string both when read and when stored.
            get { return this.dataName == null ? string.Empty : this.dataName; }
            set
            {
                this.dataName = value == null ? string.Empty : value;
                this.OnPropertyChanged("DataName");
                // Text is derived from the data name while DataNameRequired is on, so it is
                // announced too.
                this.OnPropertyChanged("Text");
            }
        }

        [WritableValue]
        [PropertyClassification(1, "Text from Data Name", new string[] { "Data" })]
        public bool DataNameRequired
        {
            get { return this.dataNameRequired; }
            set
            {
                this.dataNameRequired = value;
                this.OnPropertyChanged("DataNameRequired");
            }
        }

        [WritableValue]
        [PropertyHiddenByValue("DataNameRequired", true, true)]
        [PropertyClassification(1, "Text", new string[] { "Data" })]
        public override string Text
        {
            // With DataNameRequired on, a data name of "Customer" shows as "[Customer]" and the
            // typed text is ignored. The raw field is used, so an unset name shows as "[]".
            get 
            {
                if (this.dataNameRequired)
                    return string.Format("[{0}]", this.dataName);
                else
                    return this.text; 
            }
            // The typed text is stored even while the data name drives the display, and it comes
            // back when DataNameRequired is turned off.
            set { this.text = value; this.OnPropertyChanged("Text"); }
        }
    }
}
