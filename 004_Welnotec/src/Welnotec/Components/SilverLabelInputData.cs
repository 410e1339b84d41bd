/*
 * Describes one flow input for a tile label. It stores a data description as four flat writable
 * values and offers read-only views of the name and list flag, plus the form data that feeds the
 * input.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using System.ComponentModel;

namespace Welnotec.Components
{
    [Writable]
    public class SilverLabelInputData : INotifyPropertyChanged
    {
        public SilverLabelInputData()
        {
        }

        [PropertyHidden]
        [WritableValue]
        public DecisionsType DataType { get; set; }

        [WritableValue]
        [PropertyHidden]
        public string DataName { get; set; }

        [WritableValue]
        [PropertyHidden]
        public bool DataIsList { get; set; }

        [WritableValue]
        [PropertyHidden]
        public bool DataCanBeNull { get; set; }

        /// <summary>
        /// Rebuilds the description from the four stored values on each read and returns null while
        /// no type is set. The last constructor argument is always false. Assigning null clears the
        /// name and type and sets both flags to false. Only "InputName" is raised because it is the
        /// only displayed property derived here.
        /// </summary>
        [PropertyHidden]
        public DataDescription Data
        {
            get
            {
                if (this.DataType == null)
                    return null;

                return new DataDescription(this.DataType, this.DataName, this.DataIsList, this.DataCanBeNull, false);
            }
            set
            {
                this.DataType = value == null ? null : value.Type;
                this.DataName = value == null ? null : value.Name;
                this.DataIsList = value != null && value.IsList;
                this.DataCanBeNull = value != null && value.CanBeNull;
                this.OnPropertyChanged("InputName");
            }
        }

        [ReadonlyEditor]
        [PropertyClassification(1, "Flow Input Name", new string[] { "Flow Input" })]
        public string InputName
        {
            // A blank or whitespace name shows as "[not set]". The setter ignores writes, so this
            // stays a mirror of DataName.
            get { return string.IsNullOrWhiteSpace(this.DataName) ? "[not set]" : this.DataName; }
            set { }
        }

        [PropertyClassification(2, "Is List", new string[] { "Flow Input" })]
        [ReadonlyEditor]
        public bool InputIsList
        {
            get { return this.DataIsList; }
            // Writes are ignored; the value always mirrors DataIsList.
            set { }
        }

        private string formDataName;

        [WritableValue]
        [PropertyClassification(3, "Form Data", new string[] { "Source" })]
        [PropertyEditor("Decisions.Silverlight.UI.Forms.FormRuleDataSelectorEditor,Decisions.SL.UI, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        public string FormDataName
        {
            get { return this.formDataName; }
            set
            {
                // Assigning the same value returns early, so no change event is raised.
                if (this.formDataName == value) return;

                this.formDataName = value;
                this.OnPropertyChanged("FormDataName");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Shows the same text as InputName, including "[not set]".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", this.InputName);
        }
    }
}
