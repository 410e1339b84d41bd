/*
 * Base for data-bound components that adds a data name, a default value of type DT, and three
 * scenario lists (required, optional and not used) whose choices come from OutcomePaths. The
 * required and optional setters prune each other so that no scenario stays in both lists. The
 * not-used list is computed rather than stored, so assigning it only removes entries from the
 * other two. Read and Save persist the two stored lists by key. Many setters raise change notices
 * for dependent names, such as NotUsedOnOutputs and OutcomeScenarios, as well as for their own.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Utilities;

namespace Welnotec.Components
{
    /// <summary>
    /// THe properties that are common between the components
    /// </summary>
    [Writable]
    public abstract class DataContentBase<CT,DT> : ContentBase<CT>
    {
        /// <summary>
        /// Loads the two scenario lists straight into their fields after the base read, so neither
        /// setter runs. During load there is no pruning between the lists and no change notice. The
        /// keys must match those written in Save.
        /// </summary>
        public override void Read(TorveNor.Design.ConfigurationStorage.ReadStream stream)
        {
            base.Read(stream);
            requiredOnOutputs = stream.GetValue<string[]>("RequiredOnOutputs");
            optionalOnOutputs = stream.GetValue<string[]>("OptionalOnOutputs");
        }

        /// <summary>
        /// Writes the two lists under the same keys that Read expects. A null list is passed to Add
        /// as it is.
        /// </summary>
        public override void Save(TorveNor.Design.ConfigurationStorage.WriteStream stream)
        {
            base.Save(stream);
            stream.Add("RequiredOnOutputs", requiredOnOutputs);
            stream.Add("OptionalOnOutputs", optionalOnOutputs);
        }

        /// <summary>
        /// Besides the property's own name, passes "InputData" to ChangeProperty.
        /// ApprovalChainEditor hides its DefaultValue while this flag is false.
        /// </summary>
        [WritableValue]
        [PropertyClassification(0, "Static Input", new string[] { "Data" })]
        public virtual bool StaticInput { get => staticInput; set => ChangeProperty(ref staticInput, value, nameof(StaticInput), "InputData"); }
        bool staticInput;

        [PropertyEditor("Welnotec.Designers.Forms.Editors.FormDataPickerEditor, welnotec.designer, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [PropertyClassification(1, "Data Name", new string[] { "Data" })]
        [WritableValue]
        public string DataName
        {
            get
            {
                return dataName;
            }
            set
            {
                // Passes "InputData" and "OutcomeScenarios" to ChangeProperty along with its own
                // name; the scenario setters raise OutcomeScenarios too.
                ChangeProperty(ref dataName, value, nameof(DataName), "InputData", "OutcomeScenarios");
            }
        }

        string dataName;

        [PropertyClassification(2, "Output only", new string[] { "Data" })]
        [WritableValue]
        public virtual bool OutputOnly
        {
            get
            {
                return outputOnly;
            }
            set
            {
                ChangeProperty(ref outputOnly, value, nameof(OutputOnly), "InputData");
            }
        }

        bool outputOnly;

        /// <summary>
        /// Unlike most setters here, it assigns and raises the notice even when the new value
        /// equals the old one. Derived classes override it to change the designer attributes.
        /// </summary>
        [WritableValue]
        [PropertyClassification(2, "Default Value", new string[] { "Common" })]
        public virtual DT DefaultValue 
        { 
            get
            {
                return defaultValue;
            }set
            {
                defaultValue = value;
                OnPropertyChanged("DefaultValue");
            }
        }

        DT defaultValue;

        
        [StringList(nameof(OutcomePaths))]
        [PropertyClassification(3, "Required Outcome Scenarios", new string[] { "Data" })]
        public string[] RequiredOnOutputs 
        {
            get
            {
                return requiredOnOutputs;
            }
            set
            {
                // Equal arrays return early, which stops the calls back and forth between this
                // setter and OptionalOnOutputs from repeating. A null list counts as having no
                // entries throughout.
                if (TorveNor.Utilities.ArrayUtilities.AreEqual(requiredOnOutputs, value))
                    return;
                requiredOnOutputs = value;
                OnPropertyChanged("RequiredOnOutputs");
                // Removes from a copy of the optional list each entry that is now required, one
                // occurrence per match. Example: setting required to [A, B] while optional is [B,
                // C] leaves the copy as [C]. The counts 2 and 1 differ, so OptionalOnOutputs is
                // set to [C]. That setter finds no entry of [C] in required, so required is left
                // as it is and the recursion ends.
                var copyOfOptional = new List<string>(optionalOnOutputs?? new string[0]);
                foreach(string p in requiredOnOutputs??new string[0])
                {
                    if (copyOfOptional.Contains(p))
                        copyOfOptional.Remove(p);
                }
                // Comparing counts means the optional setter runs only when something was actually
                // removed.
                if (!(optionalOnOutputs??new string[0]).Length.Equals(copyOfOptional.Count))
                {
                    OptionalOnOutputs = copyOfOptional.ToArray();
                }
                // NotUsedOnOutputs is derived from both lists, so it changes whenever either of
                // them does.
                OnPropertyChanged("NotUsedOnOutputs");
                OnPropertyChanged("OutcomeScenarios");
            }
        }
        string[] requiredOnOutputs;


        [PropertyClassification(4, "Optional Outcome Scenarios", new string[] { "Data" })]
        [StringList(nameof(OutcomePaths))]
        public string[] OptionalOnOutputs 
        {
            get
            {
                return optionalOnOutputs;
            }
            set
            {
                if (TorveNor.Utilities.ArrayUtilities.AreEqual(optionalOnOutputs, value))
                    return;
                optionalOnOutputs = value;
                OnPropertyChanged("OptionalOnOutputs");
                // Only this list decides UseAdditionalOutputProperties, so its notice is raised
                // here. A change that reaches this list through RequiredOnOutputs also passes
                // through this setter.
                OnPropertyChanged("UseAdditionalOutputProperties");
                // Mirror of RequiredOnOutputs: drops from required any entry now marked optional.
                // RequiredOnOutputs is reassigned only when a count changed.
                var copyOfRequired = new List<string>(requiredOnOutputs ?? new string[0]);
                foreach (string p in optionalOnOutputs??new string[0])
                {
                    if (copyOfRequired.Contains(p))
                        copyOfRequired.Remove(p);
                }
                if (!(requiredOnOutputs ?? new string[0]).Length.Equals(copyOfRequired.Count))
                {
                    RequiredOnOutputs = copyOfRequired.ToArray();
                }
                OnPropertyChanged("NotUsedOnOutputs");
                OnPropertyChanged("OutcomeScenarios");
            }
        }
        string[] optionalOnOutputs;

        [PropertyClassification(5, "Not Used Outcome Scenarios", new string[] { "Data" })]
        [StringList(nameof(OutcomePaths))]
        public string[] NotUsedOnOutputs 
        { 
            get
            {
                // Returns the entries of OutcomePaths that appear in neither stored list, keeping
                // the sorted OutcomePaths order. Example: paths [A, B, C], required [A] and
                // optional [C] give [B].
                var usedPaths = (optionalOnOutputs ?? new string[0]).Concat((requiredOnOutputs ?? new string[0])).ToArray();
                return (OutcomePaths ?? new string[0]).Where(p => !usedPaths.Contains(p)).ToArray();
            }
            set
            { 
                // Assigning a not-used list only removes its entries from the other two lists.
                // Entries not given are added nowhere, and the value is not stored because the
                // getter recomputes it. Example: required [A, B], optional [C] and value [B, C]
                // leave required as [A] and optional empty.
                var copyOfRequired = new List<string>(requiredOnOutputs ?? new string[0]);
                var copyOfOptional = new List<string>(optionalOnOutputs ?? new string[0]);
                foreach (string p in value ?? new string[0])
                {
                    if (copyOfRequired.Contains(p))
                        copyOfRequired.Remove(p);
                    if (copyOfOptional.Contains(p))
                        copyOfOptional.Remove(p);
                }
                // Each list is reassigned only if removal changed its count. The assignment goes
                // through the setter, so that setter's own pruning and notices run.
                if (!(requiredOnOutputs ?? new string[0]).Length.Equals(copyOfRequired.Count))
                {
                    RequiredOnOutputs = copyOfRequired.ToArray();
                }
                if (!(optionalOnOutputs ?? new string[0]).Length.Equals(copyOfOptional.Count))
                {
                    OptionalOnOutputs = copyOfOptional.ToArray();
                }
                OnPropertyChanged("NotUsedOnOutputs");
                OnPropertyChanged("OutcomeScenarios");
            }
        }

        [PropertyHidden()]
        public bool UseAdditionalOutputProperties
        {
            get
            {
                // True only for a non-null, non-empty optional list. GetRequiredFromInputData and
                // VariableName are hidden while it is false.
                return optionalOnOutputs != null && optionalOnOutputs.Length > 0;
            }
        }


        [WritableValue]
        [PropertyHiddenByValue("UseAdditionalOutputProperties", false)]
        [PropertyClassification(6, "Get required from input data", new string[] { "Data" })]
        public bool GetRequiredFromInputData
        {
            get
            {
                return getRequiredFromInputData;
            }set
            {
                // Raises its notice only when the value actually changes.
                if (!value.Equals(getRequiredFromInputData))
                {
                    getRequiredFromInputData = value;
                    OnPropertyChanged("GetRequiredFromInputData");
                }
            }
        }

        bool getRequiredFromInputData = false;

        [PropertyHiddenByValue("GetRequiredFromInputData", false)]
        [PropertyClassification(7, "Variable name", new string[] { "Data" })]
        [PropertyHiddenByValue("UseAdditionalOutputProperties", false)]
        [PropertyEditor("Welnotec.Editors.DisplayStringEditor, Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        public string VariableName
        { 
            // Shows DataName, or "name" when DataName is null. The empty setter discards writes,
            // so the shown value always follows DataName.
            get {
                return DataName ?? "name";
            }
            set { }
        }


        [WritableValue]
        [PropertyHidden]
        public string ValueRequiredMessage { 
            get
            {
                return valueRequiredMessage;
            }set
            {
                valueRequiredMessage = value;
                OnPropertyChanged("ValueRequiredMessage");
            }
        }

        string valueRequiredMessage;

        string[] paths;
        [PropertyHidden]
        public string[] Paths { 
            get
            {
                // Never returns null: a null field reads as an empty array.
                return paths ?? new string[0];
            }set
            {
                paths = value;
                OnPropertyChanged("Paths");
            }
        }

        string[] outcomePaths;
        [PropertyHidden]
        public string[] OutcomePaths { 
            get
            {
                // Calls FillOutcomePaths before each read, then returns a new array in default
                // string order, which is empty when the field is null. The setter discards any
                // value.
                FillOutcomePaths();
                return (outcomePaths ?? new string[0]).OrderBy(k => k).ToArray();            }
            set { }
        }

        public void FillOutcomePaths()
        {

        }


        [PropertyHidden]
        public virtual bool SupportsValidationRules
        {
            get
            {
                return true;
            }
        }

        string[] validationRules;

        [WritableValue]
        [StringList("AllRules")]
        [PropertyClassification(8, "Run Rules On Change", new string[] { "Data" })]
        [PropertyHiddenByValue("FormHasRules", false)]
        public string[] RunCustomRulesOnValueChange { 
            get
            {
                // When rules are not supported, the getter returns an empty array but keeps the
                // stored value. When they are supported, it returns null if nothing was set.
                return SupportsValidationRules ? validationRules : new string[0];
            }set
            {
                validationRules = value;
                OnPropertyChanged("RunCustomRulesOnValueChange");
            }
        }


    }
}
