/*
 * Holds the editable settings of one visibility rule on a form: a name, the id of the rule to run,
 * the controls whose changes trigger it, the controls it applies to, its inputs and a behavior
 * type. Each property setter stores the value and raises PropertyChanged with the property's name,
 * so a bound editor can refresh. The two string properties skip that notification when the value
 * is unchanged. The class attributes declare the Behavior and Rule Data categories, and each
 * property's PropertyClassification places it in one of them with its sort number.
 */
using System;
using Decisions.Silverlight.UI.CommandLine;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using System.ComponentModel;
using TorveNor.Utilities.validation.Rules;

namespace Decisions.Silverlight.UI.Forms
{
    [Writable]
    [CategoryClassification(10, new string[] { "Behavior" })]
    [CategoryClassification(20, new string[] { "Rule Data" })]
    public sealed class FormVisibilityRule : INotifyPropertyChanged
    {
        string ruleName;
        [PropertyClassification(10, "Rule Name", new string[] { "Rule Data" })]
        [WritableValue]
        [EmptyStringRule()]
        public string RuleName 
        {
            get { return ruleName != null ? ruleName : null; }
            set 
            {
                // String equality compares content, so assigning an equal name raises no
                // notification.
                if (ruleName == value)
                    return;

                ruleName = value;
                OnPropertyChanged("RuleName");
            }
        }


        string ruleId;
        [FormRulePickerEditor]
        [EmptyStringRule()]
        [WritableValue]
        [PropertyClassification(20, "Rule", new string[] { "Rule Data" })]
        public string RuleId
        {
            get { return ruleId; }
            set
            {
                if (ruleId == value)
                    return;

                ruleId = value;
                OnPropertyChanged("RuleId");
            }
        }

        string[] controlsToWatch;
        [WritableValue]
        [PropertyEditor("Decisions.Silverlight.UI.Forms.FormRuleTriggerEventSelector,Decisions.SL.UI, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [PropertyClassification(20, "Triggers", new string[] { "Behavior" })]
        public string[] ControlsToWatch
        {
            get { return controlsToWatch; }
            set
            {
                // Unlike the string properties, the array setters and Behavior notify on every
                // assignment, even when the same value is assigned again.
                controlsToWatch = value;
                OnPropertyChanged("ControlsToWatch");
            }
        }

        string[] applyToControls;
        [WritableValue]
        [PropertyClassification(30, "Apply to Controls", new string[] { "Behavior" })]
        [FormRuleControlsChecklistEditor(ShowOnlyDataProviders=false)]
        public string[] ApplyToControls
        {
            get { return applyToControls; }
            set
            {
                applyToControls = value;
                OnPropertyChanged("ApplyToControls");
            }
        }

        FormCustomRuleInput[] ruleInputs;
        [WritableValue]
        [PropertyClassification(30, "Rule Inputs", new string[] { "Rule Data" })]
        [ArrayTypeEditor(true, true, false, true)]
        public FormCustomRuleInput[] RuleInputs
        {
            get { return ruleInputs; }
            set
            {
                ruleInputs = value;
                OnPropertyChanged("RuleInputs");
            }
        }

        // New rules start with HideShow until Behavior is set.
        FormVisibilityRuleType behavior = FormVisibilityRuleType.HideShow;
        [PropertyClassification(10, "Behavior", new string[] { "Behavior" })]
        [WritableValue]
        public FormVisibilityRuleType Behavior 
        {
            get { return behavior; }
            set 
            {
                behavior = value;
                OnPropertyChanged("Behavior");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        // Raises PropertyChanged only when a handler is attached; the name passed must match the
        // property name for data bindings to pick up the change.
        void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        // Gives the rule's display text: its name, or the fixed text "Visibility Rule" when the
        // name is null or empty, as with a new unnamed rule.
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(ruleName))
                return ruleName;
            return "Visibility Rule";
        }
    }
}
