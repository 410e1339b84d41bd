/*
 * Holds one input for a custom rule or data flow: its data type, name, list flag and nullability
 * sit in four fields that InputDescription reads and writes as a group. InputType picks where the
 * value comes from, either form data named by FormDataName or input data named by FormInputName.
 * The InputType setter also raises change events for HideFormData and HideInputData, so the editor
 * can show only the matching fields. Validation requires the name field that belongs to the chosen
 * type. Read and Save store only the run-on-change flag, under the key "runOnChanged".
 */
using System.ComponentModel;
using System.Data;

using TorveNor;
using TorveNor.Data.Annotations;
using TorveNor.Data.ORMapper;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow.CoreSteps.SubFlow;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;

namespace Decisions.Silverlight.UI.Forms
{
    [ValidationRules]
    [Writable]
    public class FormCustomRuleInput : INotifyPropertyChanged, IValidationSource, IWritable
    {
        /// <summary>
        /// These four fields are the parts of the input's DataDescription; the InputDescription
        /// setter replaces all four at once.
        /// </summary>
        private DecisionsType iType;
        private string iName;
        private bool isList;
        private bool canBeNull;
        private FormCustomRuleInputType inputType;
        private string formDataName;
        private string formInputName;

        [WritableValue]
        [PropertyHidden]
        public DecisionsType IType
        {
			get
			{
				return this.iType;
			}
			set
			{
				this.iType = value;
			}
		}

        [WritableValue]
        [PropertyHidden]
        public string IName
        {
			get
			{
				return this.iName;
			}
			set
			{
				this.iName = value;
			}
		}

        [WritableValue]
        [PropertyHidden]
        public bool IsList
        {
			get
			{
				return this.isList;
			}
			set
			{
				this.isList = value;
			}
		}

        [WritableValue]
        [PropertyHidden]
        public bool CanBeNull
        {
			get
			{
				return this.canBeNull;
			}
			set
			{
				this.canBeNull = value;
			}
		}

		/// <summary>
		/// The getter rebuilds the display text from the four description fields on every call. The
		/// setter throws the assigned value away, so writing a value back changes nothing.
		/// </summary>
		[ReadonlyEditor]
		[PropertyClassification(new string[]{"Input Data"}, 0)]
        [WritableValue]
		public string InputName
		{
            get
            {
                return this.InputDescription == null ? "Not Defined" : this.InputDescription.ToString();
            }
            set
            {}
        }

        /// <summary>
        /// Returns a description that keeps this input's type, list flag and nullability but is
        /// named by FormInputName. For example, iName "Amount" with FormInputName "Total" gives a
        /// description named "Total". The result is null for Form inputs or when FormInputName is
        /// blank.
        /// </summary>
        public DataDescription GetInputForFormInput()
        {
            if (this.InputType == FormCustomRuleInputType.Form || string.IsNullOrWhiteSpace(this.FormInputName))
                return null;
            else
                return new DataDescription(this.iType, this.FormInputName, this.isList, this.canBeNull);
        }

        /// <summary>
        /// The getter builds a new DataDescription on each call, so changing the returned object
        /// does not change this input.
        /// </summary>
        [PropertyHidden]
        public DataDescription InputDescription
        {
            get
            {
                return new DataDescription(this.iType, this.iName, this.isList, this.canBeNull);
            }
            set
            {
                // A null value leaves the fields as they were, but InputName is still announced as
                // changed.
                if (value != null)
                {
                    this.iType = value.Type;
                    this.iName = value.Name;
                    this.isList = value.IsList;
                    this.canBeNull = value.CanBeNull;
                }
                this.OnPropertyChanged("InputName");
            }
        }

        [WritableValue]
        [PropertyEditor("Decisions.Silverlight.UI.Forms.FormRuleInputTypeEditor,Decisions.SL.UI, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [PropertyClassification(new string[] { "Input Data" }, 1)]
        public FormCustomRuleInputType InputType
        {
            get
            {
                return this.inputType;
            }
            set
            {
                // The early return skips redundant events. HideFormData and HideInputData have no
                // setters of their own, so their changes must be raised here.
                if (this.inputType == value)
                    return;
                this.inputType = value;
                this.OnPropertyChanged("InputType");
                this.OnPropertyChanged("HideFormData");
                this.OnPropertyChanged("HideInputData");
            }
        }

        /// <summary>
        /// True for every type except Form; the BooleanPropertyHidden attributes below read it to
        /// hide the form-data fields.
        /// </summary>
        public bool HideFormData
        {
            get
            {
                return this.InputType != FormCustomRuleInputType.Form;
            }
        }

        [WritableValue]
        [PropertyClassification(new string[] { "Input Data" }, 2)]
        [PropertyEditor("Decisions.Silverlight.UI.Forms.FormRuleDataSelectorEditor,Decisions.SL.UI, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [BooleanPropertyHidden("HideFormData")]
        public string FormDataName
        {
            get
            {
                return this.formDataName;
            }
            set
            {
                if (this.formDataName == value)
                    return;
                this.formDataName = value;
                this.OnPropertyChanged("FormDataName");
            }
        }

        /// <summary>
        /// Defaults to true, which matches the value Read falls back to when the stored key is
        /// missing.
        /// </summary>
        private bool runOnValueChanged = true;
        [PropertyClassification(new string[] { "Run When Value Changes" }, 3)]
        [BooleanPropertyHidden("HideFormData")]
        public virtual bool RunOnValueChanged
        {
            get
            {
                return this.runOnValueChanged;
            }
            set
            {
                if (this.runOnValueChanged == value)
                    return;
                this.runOnValueChanged = value;
                this.OnPropertyChanged("RunOnValueChanged");
            }
        }

        /// <summary>
        /// True for every type except InputData; it hides FormInputName whenever the input does not
        /// come from input data.
        /// </summary>
        public bool HideInputData
        {
            get
            {
                return this.InputType != FormCustomRuleInputType.InputData;
            }
        }

        [BooleanPropertyHidden("HideInputData")]
        [PropertyClassification(new string[] { "Input Data" }, 3)]
        [WritableValue]
		public string FormInputName
		{
            get
            {
                return this.formInputName;
            }
            set
            {
                if (this.formInputName == value)
                    return;
                this.formInputName = value;
                this.OnPropertyChanged("FormInputName");
            }
        }

        public override string ToString()
		{
			// Falls back to "Not specified" when the description's text is blank.
			if (string.IsNullOrWhiteSpace(this.InputName))
				return "Not specified";
			return this.InputName;
		}

        /// <summary>
        /// Returns at most one issue, and null rather than an empty array when the input is valid.
        /// Only the name that belongs to the current type is checked. For example, InputType Form
        /// with formDataName "" gives one issue aimed at FormDataName, and formInputName is
        /// ignored.
        /// </summary>
        public ValidationIssue[] GetValidationIssues()
        {
            if (this.inputType == FormCustomRuleInputType.Form && string.IsNullOrWhiteSpace(this.formDataName))
                return new ValidationIssue[] { new ValidationIssue(this, "Form Data Name must be supplied", targetModelPropertyName: "FormDataName") };
            if (this.inputType == FormCustomRuleInputType.InputData && string.IsNullOrWhiteSpace(this.formInputName))
                return new ValidationIssue[] { new ValidationIssue(this, "Input Data Name must be supplied", targetModelPropertyName: "FormInputName") };
            return null;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A stream saved without the key leaves the flag at true.
        /// </summary>
        public void Read(ReadStream stream)
        {
            if (stream.ContainsValue("runOnChanged"))
                this.runOnValueChanged = stream.GetValue<bool>("runOnChanged");
            else
                this.runOnValueChanged = true;
        }

        /// <summary>
        /// Writes under the same key that Read looks for.
        /// </summary>
        public void Save(WriteStream stream)
        {
            stream.Add("runOnChanged", runOnValueChanged);
        }

    }
}
