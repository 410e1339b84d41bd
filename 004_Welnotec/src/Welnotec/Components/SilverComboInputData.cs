/*
 * Describes one combo input: the flow input it feeds and the source its value comes from. The flow
 * input is stored flattened as DataType, DataName, DataIsList and DataCanBeNull. The Data property
 * packs these four into a DataDescription and unpacks one back. SourceType selects the source, and
 * FormDataName and FormInputName are tied by visibility to the FormControl and FormInput values.
 * InputName and InputIsList are read-only views whose setters discard what is assigned.
 */
using TorveNor.Data.ORMapper;
using TorveNor.Design.Properties;
using System;
using System.ComponentModel;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow.Mapping;

namespace Welnotec.Components
{
    [Writable]
    public class SilverComboInputData : INotifyPropertyChanged
    {
        public SilverComboInputData()
        {
        }

        string formDataName;
        [PropertyHiddenByValue("SourceType", SilverComboInputDataType.FormControl, false)]
        [WritableValue]
        [PropertyEditor("Decisions.Silverlight.UI.Forms.FormRuleDataSelectorEditor,Decisions.SL.UI, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [PropertyClassification(20, "Form Data", "Source")]
        public string FormDataName
        {
            get
            {
                return formDataName;
            }
            set
            {
                if (formDataName == value)
                    return;

                formDataName = value;

                OnPropertyChanged("FormDataName");
            }
        }

        [PropertyHidden]
        [WritableValue]
        public DecisionsType DataType { get; set; }

        [WritableValue]
        [PropertyHidden]
        public string DataName { get; set; }

        [PropertyHidden]
        [WritableValue]
        public bool DataIsList { get; set; }

        [WritableValue]
        [PropertyHidden]
        public bool DataCanBeNull { get; set; }

        [PropertyHidden]
        public DataDescription Data
        {
            get
            {
                // The result is null whenever DataType is null, even if DataName is set. Each read
                // builds a new DataDescription, passing false as its last argument.
                return DataType == null ? null : new DataDescription(DataType, DataName, DataIsList, DataCanBeNull, false);
            }
            set
            {
                // Assigning null clears all four parts: type and name become null, and both flags
                // become false.
                DataType = value == null ? null : value.Type;
                DataName = value == null ? null : value.Name;
                DataIsList = value != null && value.IsList;
                DataCanBeNull = value != null && value.CanBeNull;
                // InputName is derived from DataName, so it is announced here. Data and
                // InputIsList are not.
                OnPropertyChanged("InputName");
            }
        }

        [ReadonlyEditor()]
        [PropertyClassification(10, "Flow Input Name", "Flow Input")]
        public string InputName
        {
            get
            {
                // A null, empty or whitespace DataName shows as "[not set]".
                return string.IsNullOrWhiteSpace(DataName) ? "[not set]" : DataName;
            }
            // The empty setter discards editor assignments, so the value always comes from
            // DataName.
            set
            {
            }
        }

        [ReadonlyEditor()]
        [PropertyClassification(20, "Is List", "Flow Input")]
        public bool InputIsList
        {
            get
            {
                return this.DataIsList;
            }
            set
            {
                // do nothing.
            }
        }

        /// <summary>
        /// A new instance starts with TypedInText as its source.
        /// </summary>
        SilverComboInputDataType sourceType = SilverComboInputDataType.TypedInText;
        [PropertyClassification(10, "Source Type", "Source")]
        [WritableValue]
        public SilverComboInputDataType SourceType
        {
            get
            {
                return sourceType;
            }
            set
            {
                if (sourceType == value)
                    return;

                sourceType = value;

                OnPropertyChanged("SourceType");
                OnPropertyChanged("HideFormData");
            }
        }


        string formInputName;
        [WritableValue]
        [PropertyHiddenByValue("SourceType", SilverComboInputDataType.FormInput, false)]
        [PropertyClassification(20, "Form Input", "Source")]
        public string FormInputName
        {
            get
            {
                return formInputName;
            }
            set
            {
                // Equal values return early, so no notification is raised for them.
                if (formInputName == value)
                    return;

                formInputName = value;

                OnPropertyChanged("FormInputName");
            }
        }       

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public override string ToString()
        {
            // A new instance prints "[not set] - TypedInText".
            return string.Format("{0} - {1}", this.InputName, this.SourceType);
        }
    }
}
