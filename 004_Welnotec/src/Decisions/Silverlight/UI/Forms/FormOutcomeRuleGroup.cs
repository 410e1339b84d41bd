/*
 * Groups outcome rules under a name and an outcome path, with trigger names chosen in a selector
 * editor. Setters raise PropertyChanged, and the name and path skip unchanged values. The class
 * does not implement IValidationSource itself. Checks come only from the EmptyStringRule
 * attributes on the name and path. ToString builds the label from whichever of name and path are
 * filled in.
 */
using TorveNor.Data.Annotations;
using TorveNor.Data.ORMapper;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow.CoreSteps.SubFlow;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.Utilities.validation.Rules;
using System;
using System.ComponentModel;
using System.Data;

namespace Decisions.Silverlight.UI.Forms
{
    [CategoryClassification(10, new string[] { "Rule Group Data" })]
    [CategoryClassification(20, new string[] { "Rule Data" })]
    [Writable]
    public sealed class FormOutcomeRuleGroup : INotifyPropertyChanged
    {
        private string name;
        private string outcomePath;
        private string[] triggers;
        private FormOutcomeRule[] rules;
		
		// EmptyStringRule applies to the group name.
		[EmptyStringRule]
        [PropertyClassification(10, "Group Name",new string[] {"Rule Group Data" })]
        [WritableValue]
		public string GroupName
		{
			get { return this.name; }
			set
			{
				if (this.name == value)
					return;
				this.name = value;
				
				this.OnPropertyChanged("GroupName");
			}
		}
        // EmptyStringRule also applies to the outcome path, which ToString shows next to the name.
        [PropertyClassification(20, "Outcome Path", new string[] { "Rule Group Data" })]
        [EmptyStringRule]
		[WritableValue]
        public string OutcomePath
		{
			get
			{
				return this.outcomePath;
			}
			set
			{
				if (this.outcomePath == value)
					return;
				this.outcomePath = value;
				
				this.OnPropertyChanged("OutcomePath");
			}
		}

        [PropertyClassification(30, "Triggers", new string[] { "Rule Group Data" })]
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
				// No equality check here, so the event fires even when the same array is assigned.
				this.triggers = value;
				this.OnPropertyChanged("Triggers");
			}
		}

        // Unlike the other array properties, it has no ArrayTypeEditor attribute.
        [PropertyClassification(10, "Rules", new string[] { "Rule Data" })]
        [WritableValue]
		public FormOutcomeRule[] Rules
		{
			get
			{
				return this.rules;
			}
			set
			{
				this.rules = value;
				this.OnPropertyChanged("Rules");
			}
		}

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        // For example, name "Approve" with path "Yes" gives "Approve: Yes", and a null path gives
        // "Approve: ". A blank name with path "No" gives "OUT: No". If both are blank, the result
        // is "Outcome Rule Group".
        public override string ToString()
        {
            if (!string.IsNullOrWhiteSpace(this.name))
                return string.Format("{0}: {1}", this.name, this.outcomePath);
            if (!string.IsNullOrWhiteSpace(this.outcomePath))
                return string.Format("OUT: {0}", this.outcomePath);
            return "Outcome Rule Group";
        }
    }
}
