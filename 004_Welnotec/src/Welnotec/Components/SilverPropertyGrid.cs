/*
 * Holds the design-time settings of a property-grid component: where its input data comes from,
 * the decision type, input and output data names, and which outcome scenarios are required,
 * optional or unused. InputDataFrom controls which of the other input properties are shown,
 * through PropertyHiddenByValue attributes keyed on its value. The required and optional scenario
 * setters prune overlap and call each other only when a list shrinks, and the unused list is
 * derived from both. Read and Save persist the two lists and the decision type under fixed keys,
 * on top of the base class's data.
 */
using System.Collections.Generic;
using System.Linq;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Utilities;

namespace Welnotec.Components
{
    public class SilverPropertyGrid : ContentBase<object>
    {
        private string[] requiredOnOutputs;
        private string[] optionalOnOutputs;
        /// <summary>
        /// Read and Save store this field explicitly under the key "Type", next to the two scenario
        /// lists.
        /// </summary>
        private DecisionsType type;
        private string inputDataName;
        private string outputDataName;
        private object editedObject;
        private DataFrom dataFrom;
        private string providerIdDataName;
        private string[] paths;
        private string[] outcomePaths;

        public void FillOutcomePaths()
        {

        }

        /// <summary>
        /// Loads after the base, straight into the fields, so no setter runs. That means no
        /// notifications and no overlap pruning between the two lists on load.
        /// </summary>
        public override void Read(TorveNor.Design.ConfigurationStorage.ReadStream stream)
        {
            base.Read(stream);
            this.requiredOnOutputs = stream.GetValue<string[]>("RequiredOnOutputs");
            this.optionalOnOutputs = stream.GetValue<string[]>("OptionalOnOutputs");
            type = stream.GetValue<DecisionsType>("Type");
        }

        public override void Save(TorveNor.Design.ConfigurationStorage.WriteStream stream)
        {
            // These keys must match the ones Read looks up; Type is written as the enum value and
            // read back with GetValue<DecisionsType>.
            base.Save(stream);
            stream.Add("RequiredOnOutputs", this.requiredOnOutputs);
            stream.Add("OptionalOnOutputs", this.optionalOnOutputs);
            stream.Add("Type", type);
        }

        [WritableValue()]
        [PropertyClassification(0, "Input Data From", new string[] {
                "Input Data"})]
        public DataFrom InputDataFrom 
        { 
            get 
            {
                return dataFrom;
            } 
            set 
            {
                // Changing the source also notifies InputData and OutcomeScenarios, so listeners
                // of those refresh.
                dataFrom = value;
                OnPropertyChanged("InputDataFrom");
                OnPropertyChanged("InputData");
                OnPropertyChanged("OutcomeScenarios");
            }
        }
        

        /// <summary>
        /// Visibility is tied to InputDataFrom being ContextProviderId through
        /// PropertyHiddenByValue; Type, InputDataName and OutputDataName are tied to the Object
        /// value instead.
        /// </summary>
        [WritableValue()]
        [PropertyHiddenByValue("InputDataFrom", DataFrom.ContextProviderId, false)]
        [PropertyClassification(1, "ContextProviderId Data Name", new string[] {
        "Input Data"})]
        public string ContextProviderIdDataName 
        { 
            get 
            {
                return providerIdDataName;
            } 
            set 
            {
                providerIdDataName = value;
                OnPropertyChanged("ProviderIdDataName");
                OnPropertyChanged("InputData");
            }
        }

        [WritableValue()]
        [PropertyEditor("Welnotec.Editors.DecisionsTypePickerEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [PropertyHiddenByValue("InputDataFrom", DataFrom.Object, false)]
        [PropertyClassification(1, "Type", new string[] {
                "Input Data"})]
        public DecisionsType Type 
        { 
            get { return this.type; } 
            set 
            { 
                // Also notifies InputData and OutcomeScenarios, so listeners re-read them when the
                // decision type changes.
                this.type = value; 
                OnPropertyChanged("Type");
                OnPropertyChanged("InputData");
                OnPropertyChanged("OutcomeScenarios");

            } 
        }     


       [WritableValue()]
       [PropertyClassification(2, "Input Data Name", new string[] {
                "Input Data"})]
        [PropertyHiddenByValue("InputDataFrom", DataFrom.Object, false)]
        public string InputDataName 
        { 
            get 
            {
                return inputDataName;
            } 
            set 
            {
                inputDataName = value;
                OnPropertyChanged("InputDataName");
                OnPropertyChanged("InputData");
            }
        }
        

        [WritableValue()]
        [PropertyClassification(0, "Output Data Name", new string[] {
                "Output Data"})]
        [PropertyHiddenByValue("InputDataFrom", DataFrom.Object, false)]
        public string OutputDataName 
        { 
            get 
            {
                return outputDataName;
            } 
            set 
            {
                outputDataName = value;
                OnPropertyChanged("OutputDataName");
                OnPropertyChanged("OutcomeScenarios");
            }
        }


        [PropertyHidden()]
        public string[] Paths
        {
            get
            {
                // Null reads as a new empty array, while the setter stores null as it is.
                return this.paths == null 
                    ? (new string[0]) 
                    : this.paths;
            }
            set
            {
                this.paths = value;
                OnPropertyChanged("Paths");
            }
        }

        [PropertyHidden()]
        public string[] OutcomePaths
        {
            get
            {
                this.FillOutcomePaths();
                return this.outcomePaths;
            }
            set
            {
            }
        }

        [StringList("OutcomePaths")]
        [PropertyClassification(3, "Required Outcome Scenarios", new string[] {
                "Output Data"})]
        public string[] RequiredOnOutputs
        {
            get
            {
                return this.requiredOnOutputs;
            }
            set
            {
                // Equal arrays return at once, which ends the back-and-forth with
                // OptionalOnOutputs and avoids redundant notifications.
                if (ArrayUtilities.AreEqual(this.requiredOnOutputs, value))
                    return;
                this.requiredOnOutputs = value;
                this.OnPropertyChanged("RequiredOnOutputs");
                // Entries that are now required come out of a copy of the optional list, first
                // match only. The copy is written back through OptionalOnOutputs only when its
                // count dropped. With required [p] and optional [p, q], optional becomes [q]; that
                // setter then finds q absent from [p], so it stops there.
                List<string> optionalOnOutputsList = new List<string>(this.optionalOnOutputs ?? (new string[0]));
                foreach (string reqeuiredOnOutput in (this.requiredOnOutputs ?? (new string[0])))
                {
                    if (optionalOnOutputsList.Contains(reqeuiredOnOutput))
                        optionalOnOutputsList.Remove(reqeuiredOnOutput);
                }
                if ((this.optionalOnOutputs ?? (new string[0])).Length != optionalOnOutputsList.Count)
                    this.OptionalOnOutputs = optionalOnOutputsList.ToArray();
                this.OnPropertyChanged("NotUsedOnOutputs");
                OnPropertyChanged("OutcomeScenarios");
            }
        }

        [PropertyClassification(4, "Optional Outcome Scenarios", new string[] {
                "Output Data"})]
        [StringList("OutcomePaths")]
        public string[] OptionalOnOutputs
        {
            get
            {
                return this.optionalOnOutputs;
            }
            set
            {
                if (ArrayUtilities.AreEqual(this.optionalOnOutputs, value))
                    return;
                this.optionalOnOutputs = value;
                this.OnPropertyChanged("OptionalOnOutputs");
                this.OnPropertyChanged("UseAdditionalOutputProperties");
                // Mirror image of the required setter: entries that are now optional are removed
                // from a copy of the required list, which goes back through RequiredOnOutputs only
                // if it shrank. Optional [r] against required [r, s] leaves required [s].
                List<string> requiredOnOutputsList = new List<string>(this.requiredOnOutputs ?? new string[0]);
                foreach (string optionalOnOutput in this.optionalOnOutputs ?? new string[0])
                {
                    if (requiredOnOutputsList.Contains(optionalOnOutput))
                        requiredOnOutputsList.Remove(optionalOnOutput);
                }
                if ((this.requiredOnOutputs ?? new string[0]).Length != requiredOnOutputsList.Count)
                    this.RequiredOnOutputs = requiredOnOutputsList.ToArray();
                this.OnPropertyChanged("NotUsedOnOutputs");
                OnPropertyChanged("OutcomeScenarios");
            }
        }


        [PropertyClassification(5, "Not Used Outcome Scenarios", new string[] {
                "Output Data"})]
        [StringList("OutcomePaths")]
        public string[] NotUsedOnOutputs
        {
            get
            {
                // The unused list is OutcomePaths minus every entry of either list, keeping
                // OutcomePaths order. With paths [p, q, r], required [p] and optional empty, it is
                // [q, r]. Null arrays count as empty.
                string[] usedPaths = (this.optionalOnOutputs ?? new string[0]).Concat(
                    this.requiredOnOutputs ?? new string[0]).ToArray();
                return (this.OutcomePaths ?? new string[0]).Where(p => !usedPaths.Contains(p)).ToArray();
            }
            set
            {
                // Names given here are only removed from the required and optional copies, never
                // added anywhere. For example, setting [q] with optional [q, r] leaves optional
                // [r] and required unchanged.
                List<string> requiredOnOutputsList = new List<string>(this.requiredOnOutputs ?? new string[0]);
                List<string> optionalOnOutputsList = new List<string>(this.optionalOnOutputs ?? new string[0]);
                foreach (string outcome in value ?? new string[0])
                {
                    if (requiredOnOutputsList.Contains(outcome))
                        requiredOnOutputsList.Remove(outcome);

                    if (optionalOnOutputsList.Contains(outcome))
                        optionalOnOutputsList.Remove(outcome);
                }
                // Each list is reassigned through its setter only when it lost entries, so pruning
                // and notifications run just for real changes.
                if ((this.requiredOnOutputs ?? new string[0]).Length != requiredOnOutputsList.Count)
                    this.RequiredOnOutputs = requiredOnOutputsList.ToArray();
                if ((this.optionalOnOutputs ?? new string[0]).Length != optionalOnOutputsList.Count)
                    this.OptionalOnOutputs = optionalOnOutputsList.ToArray();
                OnPropertyChanged("NotUsedOnOutputs");
                OnPropertyChanged("OutcomeScenarios");
            }
        }
    }
}
