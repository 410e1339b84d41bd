/*
 * Configures a flow run from a form: a display name, a flow id chosen through the element picker,
 * arrays of inputs and outputs, trigger names and a run-at-startup flag. Setters raise
 * PropertyChanged. The scalar setters skip unchanged values, while the array setters always raise.
 * Validation checks each input with ValidationEngine. It also requires that InputData inputs
 * sharing a FormInputName declare the same type, list flag and nullability.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using TorveNor;
using TorveNor.Data.Annotations;
using TorveNor.Data.ORMapper;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow.CoreSteps.SubFlow;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.ViewModel;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.Utilities.validation.Rules;

namespace Decisions.Silverlight.UI.Forms
{
    /// <summary>
    /// The category indexes (0, 1, 3) order the editor sections; the PropertyClassification on each
    /// property places it in one of these sections.
    /// </summary>
    [CategoryClassification(0, new string[] { "Flow Data" })]
    [CategoryClassification(1, new string[] { "Flow Excecution" })]
    [CategoryClassification(3, new string[] { "Advanced" })]
    [ValidationRules]
    [Writable]
    public class FormDataFlow : INotifyPropertyChanged, IValidationSource
    {
        private string flowName;
        private string flowId;
        private FormCustomRuleInput[] inputs;
        private FormDataFlowOutput[] outputs;
        private string[] triggers;

        [PropertyClassification(10, "Flow Name",new string[] { "Flow Data" })]
        [EmptyStringRule]
        [WritableValue]
        public string FlowName
        {
            get { return this.flowName; }
            set
            {
                if (this.flowName == value)
                    return;
                this.flowName = value;

                this.OnPropertyChanged("FlowName");
            }
        }

        [PropertyClassification(20, "Flow", new string[] { "Flow Data" })]
        [EmptyStringRule]
        [FormDataFlowPickerEditor]
        [WritableValue]
        public string FlowId
        {
            get
            {
                return this.flowId;
            }

            set
            {
                if (this.flowId == value)
                    return;
                this.flowId = value;

                this.OnPropertyChanged("FlowId");
            }
        }

        [PropertyClassification(30, "Flow Inputs", new string[] { "Flow Data" })]
        [ArrayTypeEditor(true, true)]
        [WritableValue]
        public FormCustomRuleInput[] FlowInputs
        {
            get
            {
                return this.inputs;
            }

            set
            {
                // No equality check here, so assigning the same array again still raises
                // FlowInputs.
                this.inputs = value;

                this.OnPropertyChanged("FlowInputs");
            }
        }

        [PropertyClassification(40, "Flow Outputs", new string[] { "Flow Data" })]
        [ArrayTypeEditor(true, true)]
        [WritableValue]
        public FormDataFlowOutput[] FlowOutputs
        {
            get
            {
                return this.outputs;
            }

            set
            {
                this.outputs = value;

                this.OnPropertyChanged("FlowOutputs");
            }
        }

        // Defaults to true until the value is changed or loaded.
        private bool runAtStartup = true;
        [PropertyClassification(20, "Run at Startup", new string[] { "Advanced" })]
        [WritableValue]
        public bool RunAtStartup
        {
            get
            {
                return this.runAtStartup;
            }
            set
            {
                if (this.runAtStartup == value)
                    return;
                this.runAtStartup = value;
                this.OnPropertyChanged("RunAtStartup");
            }
        }

        [PropertyClassification(10, "Triggers", new string[] { "Advanced" })]
        [PropertyEditor("Decisions.Silverlight.UI.Forms.FormRuleTriggerEventSelector,Decisions.SL.UI, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [WritableValue]
        public string[] Triggers
        {
            get
            {
                return this.triggers;
            }
            set
            {
                this.triggers = value;
                this.OnPropertyChanged("Triggers");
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
            // Whitespace-only names fall back to "Data Flow".
            if (!string.IsNullOrWhiteSpace(this.flowName))
                return this.flowName;
            return "Data Flow";
        }


        // Always returns an array, which is empty when nothing is wrong. FormCustomRuleInput
        // returns null in that case.
        public ValidationIssue[] GetValidationIssues()
        {
            List<ValidationIssue> issues = new List<ValidationIssue>();
            // Maps each FormInputName to the description of the first input that used it. Later
            // inputs with that name are compared against this first entry.
            Dictionary<string, DataDescription> nameToDescription = new Dictionary<string, DataDescription>();
            if (this.inputs != null)
            {
                foreach(FormCustomRuleInput input in this.inputs)
                {
                    // Each invalid input adds one issue, labelled with that input's display name.
                    if (!ValidationEngine.IsValid(input))
                    {
                        issues.Add(new ValidationIssue(this, "Input Not Valid: " + input.InputName,targetModelPropertyName:"FlowInputs"));
                    }

                    // Only InputData inputs with a non-null FormInputName take part. An empty
                    // string still counts as a name here, because it is not checked for
                    // whitespace.
                    if (input.InputType == FormCustomRuleInputType.InputData && input.FormInputName != null)
                    {
                        if (nameToDescription.ContainsKey(input.FormInputName))
                        {
                            DataDescription inputDescription = input.InputDescription;
                            DataDescription otherDescription = nameToDescription[input.FormInputName];
                            // The description names are not compared, only type, list flag and
                            // nullability. For example, the first input under "customer" is a
                            // single value and a second one is a list: the second input gets an
                            // issue. A third input that matches the first gets none.
                            if (inputDescription.Type != otherDescription.Type ||
                                    inputDescription.IsList != otherDescription.IsList ||
                                    inputDescription.CanBeNull != otherDescription.CanBeNull)
                            {
                                issues.Add(new ValidationIssue(this, "Input has declared data that is of different type but same name as other inputs: " + input.InputName, targetModelPropertyName: "FlowInputs"));
                            }
                        }
                        else{
                            // The first use of a name becomes the reference for all later matches.
                            nameToDescription[input.FormInputName] = input.InputDescription;
                        }
                    }
                }
            }
                
            return issues.ToArray();
        }
    }
}
