using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor;
using TorveNor.Utilities.validation.Rules;
using TorveNor.Design.Properties;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Utilities.Reflection.Extensions;
using TorveNor.Data.DataTypes;
using System.ComponentModel;
using TorveNor.Design.Flow.Mapping;
using Silverlight.Core;
using Decisions.Silverlight.UI.Forms.Controls;
using TorveNor.Design.Properties.Attributes;

namespace Decisions.Silverlight.UI.Forms
{
        /// <summary>
        /// Design-time settings for one custom validation rule on a form. It also reports its own
        /// configuration problems through GetValidationIssues.
        /// </summary>
        [ValidationRules]
        [Writable]
        [CategoryClassification(0, "Rule Data")] 
        [CategoryClassification(1, "Rule Excecution")]
        [CategoryClassification(3, "Advanced")]
        public class FormCustomRule : INotifyPropertyChanged, IValidationSource
        {
            private string validationBreakText = "Validation Rule Broken";
            private BreakLevel breakLevel = BreakLevel.Breaking;

            private String ruleName;
            private String ruleId;
            private String[] applyToControls;
            private FormCustomRuleInput[] inputs;
            private Boolean processOnAllOutcomes = true;
            private Boolean processOnFormShow = false;
            private String[] triggers;
            private String[] processForOutcomes;
            
            private CustomRuleNonHandledBehavior missingRuleInputsBehavior = CustomRuleNonHandledBehavior.ValidationWarn;
            private String missingRuleInputsMessage;
            
            private CustomRuleNonHandledBehavior ruleExceptionBehavior = CustomRuleNonHandledBehavior.ValidationError;
            private String ruleExceptionMessage;
            private Boolean appendRuleException = true;
            

            [WritableValue]
            [EmptyStringRule]
            [PropertyClassification(new string[] { "Rule Data" }, 0)]
            public string RuleName
            {
                get { return ruleName; }
                set {
                    // The messages are regenerated only while they still mention the old name, or
                    // before they were ever set. This keeps text the user edited. For example,
                    // renaming "A" to "B" turns "Missing rule inputs for: A" into "... B".
                    Boolean replaceMessages = false;
                    if (ruleName != null && missingRuleInputsMessage != null && missingRuleInputsMessage.Contains(ruleName)) {
                        replaceMessages = true;
                    }
                    // On first naming, the null message means both default messages get filled in.
                    if (missingRuleInputsMessage == null) {
                        replaceMessages = true;
                    }
                    ruleName = value;
                    // A null name leaves both messages as they were. Both are notified regardless,
                    // since either may have changed.
                    if (replaceMessages && value != null) {
                        // The exception message is replaced on the same test as the inputs
                        // message, even if only the exception message was edited.
                        missingRuleInputsMessage = "Missing rule inputs for: " + value;
                        ruleExceptionMessage = "Error running rule: " + value;
                    }
                    OnPropertyChanged("RuleName");
                    OnPropertyChanged("MissingRuleInputsMessage");
                    OnPropertyChanged("RuleExceptionMessage");
                }
            }


            [FormRulePickerEditor]
            [WritableValue]
            [EmptyStringRule]
            [PropertyClassification(10, "Rule", new string[]{"Rule Data"})]
            public string RuleId
            {
                get { return ruleId; }
                set { 
                    if (ruleId == value) return;
                    ruleId = value; 
                    OnPropertyChanged("RuleId"); 
                }
            }


            [WritableValue]
            [PropertyEditor("Decisions.Silverlight.UI.Forms.FormRuleTriggerEventSelector,Decisions.SL.UI, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
            [PropertyClassification(60, "Triggers", new string[]{"Rule Data"})]
            public string[] Triggers
            {
                get { return triggers; }
                set { triggers = value; OnPropertyChanged("Triggers"); }
            }


            [PropertyClassification(20, "Validation Break Text", new string[]{"Rule Data"})]
            [LongTextPropertyEditor(100)]
            [WritableValue]
            public String ValidationBreakText
            {
                get { return validationBreakText; }
                set {
                    if (validationBreakText == value) return;
                    validationBreakText = value;
                    OnPropertyChanged("ValidationBreakText"); 
                }
            }


            [WritableValue]
			[PropertyClassification(30, "Break Level", new string[]{"Rule Data"})]
            public BreakLevel BreakLevel
            {
                get { return breakLevel; }
                set {
                    if (breakLevel == value) return;
                    breakLevel = value;
                    OnPropertyChanged("BreakLevel"); 
                }
            }


            [PropertyClassification(40, "Apply to Controls", new string[]{"Rule Data"})]
            [PropertyEditor("Decisions.Silverlight.UI.Forms.FormRuleControlsChecklistEditor,Decisions.SL.UI, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
            [WritableValue]
            public String[] ApplyToControls
            {
                get { return applyToControls; }
                set { applyToControls = value; OnPropertyChanged("ApplyToControls"); }
            }


            [PropertyClassification(50, "Inputs", new string[] { "Rule Data" })]
            [WritableValue]
            [ArrayTypeEditor(true, true, false, true)]
            public FormCustomRuleInput[] Inputs
            {
                get { return inputs; }
                set { inputs = value; OnPropertyChanged("Inputs"); }
            }


            [WritableValue]
            [PropertyClassification(new String[]{"Rule Excecution"}, "Run Rule On All Outcomes", 8)]
            public Boolean ProcessOnAllOutcomes
            {
                get { return processOnAllOutcomes; }
                set { 
                    processOnAllOutcomes = value; 
                    OnPropertyChanged("ProcessOnAllOutcomes");
                    // ProcessForOutcomes is hidden while this is true, so the designer is told to
                    // re-check its visibility.
                    OnPropertyChanged("ProcessForOutcomes");
                }
            }


            [WritableValue]
            [PropertyClassification(new String[]{"Rule Excecution"}, "Run Rule On Form Show", 7)]     
            public Boolean ProcessOnFormShow
            {
                get { return processOnFormShow; }
                set { processOnFormShow = value; OnPropertyChanged("ProcessOnFormShow"); }
            }

            [WritableValue]
            [PropertyEditor("Decisions.Silverlight.UI.Forms.FormRuleOutcomeChecklistEditor,Decisions.SL.UI, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]	
            [PropertyClassification(new String[]{"Rule Excecution"}, "Run Rule For Outcomes", 9)]
            [BooleanPropertyHidden("ProcessOnAllOutcomes")]
            public string[] ProcessForOutcomes
            {
                get { return processForOutcomes;  }
                set { 
                    processForOutcomes = value;
                    OnPropertyChanged("ProcessForOutcomes");
                }
            }


            [PropertyClassification(new String[]{"Advanced"}, "Inputs Missing Behavior", 10)]
            [WritableValue]
            public CustomRuleNonHandledBehavior MissingRuleInputsBehavior
            {
                get { return missingRuleInputsBehavior; }
                set { 
                    missingRuleInputsBehavior = value; 
                    OnPropertyChanged("MissingRuleInputsBehavior"); 
                    // Notified because that message's visibility depends on this behavior.
                    OnPropertyChanged("MissingRuleInputsMessage");
                }
            }


           
            /// <summary>
            /// Hidden when the behavior is Ignore.
            /// </summary>
            [WritableValue]
            [PropertyHiddenByValue("MissingRuleInputsBehavior", CustomRuleNonHandledBehavior.Ignore, true)]
            [PropertyClassification(new String[]{"Advanced"}, "Inputs Missing Message", 20)]
            public String MissingRuleInputsMessage
            {
                get { return missingRuleInputsMessage; }
                set { missingRuleInputsMessage = value; OnPropertyChanged("MissingRuleInputsMessage"); }
            }

            [WritableValue]
            [PropertyClassification(new String[]{"Advanced"}, "Rule Exception Behavior", 30)]
            public CustomRuleNonHandledBehavior RuleExceptionBehavior
            {
                get { return ruleExceptionBehavior; }
                // Also notifies RuleExceptionMessage because its visibility depends on this value.
                set { ruleExceptionBehavior = value; OnPropertyChanged("RuleExceptionBehavior"); OnPropertyChanged("RuleExceptionMessage"); }
            }



            [WritableValue]
            [PropertyClassification(new String[]{"Advanced"}, "Rule Exception Message", 40)]
            [PropertyHiddenByValue("RuleExceptionBehavior", CustomRuleNonHandledBehavior.Ignore, true)]
            public String RuleExceptionMessage
            {
                get { return ruleExceptionMessage; }
                set { ruleExceptionMessage = value; OnPropertyChanged("RuleExceptionMessage"); }
            }


            [WritableValue]
            [PropertyClassification(new String[]{"Advanced"}, "Append Server Exception Message", 50)]
            [PropertyHiddenByValue("RuleExceptionBehavior", CustomRuleNonHandledBehavior.Ignore, true)]
            public Boolean AppendRuleException
            {
                get { return appendRuleException; }
                set {
                    if (appendRuleException == value) return;
                    appendRuleException = value;
                    OnPropertyChanged("AppendRuleException");
                }
            }
            

            public event PropertyChangedEventHandler PropertyChanged;
            private void OnPropertyChanged(String propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            public override String ToString()
            {
                if(!string.IsNullOrEmpty(ruleName))
                    return ruleName;
                // Used when there is no rule name. It falls back to the break text, then to a
                // fixed label if that is blank.
                return (String.IsNullOrWhiteSpace(validationBreakText) ? "Custom Rule" : validationBreakText);
            }

            
            /// <summary>
            /// Collects issues with the inputs. A null inputs array gives an empty result.
            /// </summary>
            public ValidationIssue[] GetValidationIssues()
            {
                 List<ValidationIssue> issues = new List<ValidationIssue>();

               
                // Maps each form input name to the first declared description, so later inputs
                // sharing that name are compared against it.
                Dictionary<String, DataDescription> registry = new Dictionary<string, DataDescription>();
                if (inputs != null)
                {
                    foreach (FormCustomRuleInput input in inputs)
                    {
                        if (!ValidationEngine.IsValid(input))
                        {
                            // An invalid input is reported here but is still checked for name
                            // clashes below.
                            issues.Add(new ValidationIssue(this, "Input Not Valid: " + input.InputName, null, BreakLevel.Breaking, "Inputs"));
                        }
                        // Only Input-type entries with a form input name take part in the clash
                        // check.
                        if (input.InputType == FormCustomRuleInputType.InputData && input.FormInputName != null)
                        {
                            if (registry.ContainsKey(input.FormInputName))
                            {
                                DataDescription thisInput = input.InputDescription;
                                DataDescription otherInput = registry[input.FormInputName];

                                // The same name is allowed only with the same type, list flag and
                                // nullability. Any difference is a breaking issue.
                                if (thisInput.Type != otherInput.Type || thisInput.IsList != otherInput.IsList || thisInput.CanBeNull != otherInput.CanBeNull)
                                {
                                    issues.Add(new ValidationIssue(this, "Input has declared data that is of different type but same name as other inputs: " + input.InputName, null, BreakLevel.Breaking, "Inputs"));
                                }
                            }
                            else
                            {
                                registry[input.FormInputName] = input.InputDescription;
                            }
                        }
                    }
                }
                return issues.ToArray();
            }

        }


        /// <summary>
        /// Editor attribute for choosing controls. By default it limits the choice to data
        /// providers and passes that flag to the editor as "showOnlyDataProviders".
        /// </summary>
        public sealed class FormRuleControlsChecklistEditorAttribute : PropertyEditorDataProviderAttribute
        {
            public FormRuleControlsChecklistEditorAttribute()
                : base("Decisions.Silverlight.UI.Forms.FormRuleControlsChecklistEditor,Decisions.SL.UI, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")
            {
                this.ShowOnlyDataProviders = true;
            }
            public bool ShowOnlyDataProviders { get; set; }
            public override Dictionary<string, object> GetEditorData(object target, MemberInformation member)
            {
                Dictionary<string, object> data = new Dictionary<string, object>();
                data["showOnlyDataProviders"] = this.ShowOnlyDataProviders;
                return data;
            }
        }
}
