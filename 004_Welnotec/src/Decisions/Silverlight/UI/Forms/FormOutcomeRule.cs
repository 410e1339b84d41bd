/*
 * Configures an outcome rule: a name, a rule id chosen through the rule picker, and an array of
 * inputs. Setters raise PropertyChanged. The name and id skip unchanged values, and the input
 * array always raises. Validation reports each input that ValidationEngine rejects. Unlike
 * FormDataFlow, it does not compare inputs that share a name.
 */
using TorveNor;
using TorveNor.Data.Annotations;
using TorveNor.Data.ORMapper;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.Utilities.validation.Rules;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace Decisions.Silverlight.UI.Forms
{
    [Writable]
    public sealed class FormOutcomeRule : INotifyPropertyChanged, IValidationSource
    {
        private string ruleName;
        private string ruleId;
        private FormCustomRuleInput[] inputs;

        /// <summary>
        /// EmptyStringRule applies to the name; position 0 puts it first in the "Rule Data"
        /// category.
        /// </summary>
        [PropertyClassification(new string[] { "Rule Data" }, 0)]
        [EmptyStringRule]
        [WritableValue]
		public string RuleName
		{
            get { return this.ruleName; }
            set
            {
                if (this.ruleName == value)
                    return;
                this.ruleName = value;

                this.OnPropertyChanged("RuleName");
            }
        }

        [PropertyClassification(10, "Rule", new string[] { "Rule Data" })]
        [EmptyStringRule]
        [FormRulePickerEditor]
        [WritableValue]
		public string RuleId
		{
			get
			{
				return this.ruleId;
			}
			set
			{
				if (this.ruleId == value)
					return;
				this.ruleId = value;

				this.OnPropertyChanged("RuleId");
			}
		}

        [PropertyClassification(50, "Inputs", new string[] { "Rule Data" })]
        [ArrayTypeEditor(true, true)]
        [WritableValue]
		public FormCustomRuleInput[] Inputs
		{
			get
			{
				return this.inputs;
			}
			set
			{
				// No equality check here, so assigning the same array again still raises Inputs.
				this.inputs = value;
				
				this.OnPropertyChanged("Inputs");
			}
		}

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public override string ToString()
        {
            // Uses IsNullOrEmpty, so a name of only spaces is returned as it stands, while a null
            // or empty name gives "Outcome Rule".
            if(!string.IsNullOrEmpty(this.ruleName))
                return this.ruleName;
            return "Outcome Rule";
        }

        /// <summary>
        /// Returns an empty array when there are no inputs or when every input is valid. Each
        /// invalid input adds one issue, aimed at the Inputs property.
        /// </summary>
        public ValidationIssue[] GetValidationIssues()
        {

            List<ValidationIssue> issues = new List<ValidationIssue>();
            if (this.inputs != null)
            {
                
                foreach(FormCustomRuleInput input in this.inputs)
                {
                    if (!ValidationEngine.IsValid(input))
                    {
                        issues.Add(new ValidationIssue(this, "Input Not Valid: " + input.InputName, targetModelPropertyName: "Inputs"));
                    }
                }
            }
                
            return issues.ToArray();
        }

    }
}
