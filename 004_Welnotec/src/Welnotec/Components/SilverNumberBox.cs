/*
 * Holds the design-time settings of a numeric input component: its bounds, starting value, step,
 * decimal places, editability, output type, the data name it binds to, and which outcome scenarios
 * are required, optional or unused. Most setters raise change notifications, often for
 * neighbouring properties too, so listeners re-read values that depend on each other. The required
 * and optional scenario setters prune overlap between the two lists and call each other only when
 * a list actually shrinks. The not-used list is computed from both of them. Read and Save persist
 * those two lists under fixed keys, on top of what the base class handles.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Utilities;
using TorveNor.Utilities.validation.Rules;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welnotec.Components
{
    public class SilverNumberBox : ContentBase<object>
    {
        private int minimum;
        private int maximum;
        private int decimalPlaces;
        private double initialValue;
        private double increment = 1;
        private bool isEditable = true;
        private NumericBoxOutputType outputType = NumericBoxOutputType.OutputAsDecimal;
        private bool outputAsInt;
        private string dataName;
        private bool outputOnly;
        private string[] outcomePaths;
        private string[] paths;
        /// <summary>
        /// Outcome names marked required or optional. Either field may be null, and every reader
        /// below treats null as an empty array.
        /// </summary>
        private string[] requiredOnOutputs;
        private string[] optionalOnOutputs;

        public void FillOutcomePaths()
        {
        }

        /// <summary>
        /// Calls the base first, then loads both lists straight into their fields. Because no
        /// setter runs, loading raises no change notifications and does no overlap pruning, so a
        /// stored pair that overlaps is kept as read.
        /// </summary>
        public override void Read(TorveNor.Design.ConfigurationStorage.ReadStream stream)
        {
            base.Read(stream);
            this.requiredOnOutputs = stream.GetValue<string[]>("RequiredOnOutputs");
            this.optionalOnOutputs = stream.GetValue<string[]>("OptionalOnOutputs");
        }

        public override void Save(TorveNor.Design.ConfigurationStorage.WriteStream stream)
        {
            // Writes the same two keys that Read looks up, so the lists round-trip; the key
            // strings must stay in step between the two methods.
            base.Save(stream);
            stream.Add("RequiredOnOutputs", this.requiredOnOutputs);
            stream.Add("OptionalOnOutputs", this.optionalOnOutputs);
        }

        [WritableValue()]
        [PropertyClassification(50, "Minimum", new string[] {
                "Data"})]
        public int Minimum
        {
            get
            {
                return minimum;
            }
            set
            {
                minimum = value;
                // Minimum, Maximum and InitialValue each notify all three names, so a listener
                // that checks one of them against the others re-evaluates whichever changed.
                OnPropertyChanged("Minimum");
                OnPropertyChanged("Maximum");
                OnPropertyChanged("InitialValue");
            }
        }

        [WritableValue()]
        [PropertyClassification(60, "Maximum", new string[] {
                "Data"})]
        public int Maximum
        {
            get
            {
                return maximum;
            }
            set
            {
                maximum = value;
                // Same three-way notification as Minimum, so the bounds and the initial value are
                // always re-read together.
                OnPropertyChanged("Maximum");
                OnPropertyChanged("Minimum");
                OnPropertyChanged("InitialValue");
            }
        }

        [WritableValue()]
        [PropertyClassification(70, "Initial Value", new string[] {
                "Data"})]
        public double InitialValue
        {
            get
            {
                return initialValue;
            }
            set
            {
                initialValue = value;
                OnPropertyChanged("InitialValue");
                OnPropertyChanged("Maximum");
                OnPropertyChanged("Minimum");
            }
        }

        [WritableValue()]
        [PropertyClassification(80, "Increment", new string[] {
                "Data"})]
        [NumberAboveRule(0)]
        public double Increment
        {
            get
            {
                return this.increment;
            }
            set
            {
                // No check happens here; the NumberAboveRule(0) attribute is the only constraint
                // this class places on the value, and the default of 1 lies above it.
                this.increment = value;
                this.OnPropertyChanged("Increment");
            }
        }

        [WritableValue()]
        [PropertyClassification(90, "Decimal Places", new string[] {
                "Data"})]
        public int DecimalPlaces
        {
            get
            {
                return decimalPlaces;
            }
            set
            {
                decimalPlaces = value;
                OnPropertyChanged("DecimalPlaces");
            }
        }

        [WritableValue()]
        [PropertyClassification(100, "IsEditable", new string[] {
                "Data"})]
        public bool IsEditable
        {
            get
            {
                return isEditable;
            }
            set
            {
                isEditable = value;
                OnPropertyChanged("IsEditable");
            }
        }

        [WritableValue()]
        [PropertyEditor("Welnotec.Designers.Forms.Editors.FormDataPickerEditor, welnotec.designer, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [PropertyClassification(1, "Data Name", new string[] {
                "Data"})]

        public string DataName
        {
            get
            {
                return dataName;
            }
            set
            {
                dataName = value;
                // Besides its own name, notifies InputData and OutcomeScenarios so listeners of
                // those re-read them after the bound data name changes.
                OnPropertyChanged("DataName");
                OnPropertyChanged("InputData");
                OnPropertyChanged("OutcomeScenarios");
            }
        }

        [WritableValue()]
        [PropertyClassification(110, "Output Type", new string[] {
                "Data"})]
        public NumericBoxOutputType OutputType
        {
            get
            {
                return outputType;
            }
            set
            {
                outputType = value;
                OnPropertyChanged("OutputType");
                // OutcomeScenarios is notified as well, so anything listing scenarios refreshes
                // when the output type changes.
                OnPropertyChanged("OutcomeScenarios");
            }
        }

        [WritableValue()]
        [PropertyHidden()]
        public bool OutputAsInt
        {
            get
            {
                return outputAsInt;
            }
            set
            {
                outputAsInt = value;
                // Only true affects OutputType. It assigns through the OutputType setter, so that
                // setter's notifications fire, while false leaves the current OutputType as it is.
                if (outputAsInt)
                {
                    OutputType = NumericBoxOutputType.OutputAsInt;
                }
            }
        }

        [WritableValue()]
        [PropertyClassification(2, "Output only", new string[] {
                "Data"})]
        public bool OutputOnly
        {
            get
            {
                return outputOnly;
            }
            set
            {
                outputOnly = value;
                OnPropertyChanged("OutputOnly");
                // Also notifies InputData, so its listeners refresh when output-only mode is
                // toggled.
                OnPropertyChanged("InputData");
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

        [PropertyHidden()]
        public string[] Paths
        {
            get
            {
                // A null field reads as a fresh empty array, so callers of the getter get no null.
                // The setter stores whatever it is given, null included.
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

        [StringList("OutcomePaths")]
        [PropertyClassification(3, "Required Outcome Scenarios", new string[] {
                "Data"})]
        public string[] RequiredOnOutputs
        {
            get
            {
                return this.requiredOnOutputs;
            }
            set
            {
                // Returning early when ArrayUtilities.AreEqual reports the arrays equal skips
                // redundant notifications. It also stops the mutual calls between this setter and
                // OptionalOnOutputs from repeating.
                if (ArrayUtilities.AreEqual(this.requiredOnOutputs, value))
                    return;
                this.requiredOnOutputs = value;
                this.OnPropertyChanged("RequiredOnOutputs");
                // Drops each entry that is now required from a copy of the optional list;
                // List.Remove takes out only the first match per entry. For example, setting
                // required to [a, c] with optional [a, b] leaves [b].
                List<string> optionalOnOutputsList = new List<string>(this.optionalOnOutputs ?? (new string[0]));
                foreach (string reqeuiredOnOutput in (this.requiredOnOutputs ?? (new string[0])))
                {
                    if (optionalOnOutputsList.Contains(reqeuiredOnOutput))
                        optionalOnOutputsList.Remove(reqeuiredOnOutput);
                }
                // The optional list is reassigned through its setter only if its count fell. In
                // the example, 2 differs from 1, so OptionalOnOutputs becomes [b]; that setter
                // finds nothing of [b] in [a, c], so it does not call back here.
                if ((this.optionalOnOutputs ?? (new string[0])).Length != optionalOnOutputsList.Count)
                    this.OptionalOnOutputs = optionalOnOutputsList.ToArray();
                // NotUsedOnOutputs is derived from both lists, so it is notified on every accepted
                // change.
                this.OnPropertyChanged("NotUsedOnOutputs");
                OnPropertyChanged("OutcomeScenarios");
            }
        }

        [StringList("OutcomePaths")]
        [PropertyClassification(4, "Optional Outcome Scenarios", new string[] {
                "Data"})]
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
                // Mirror of RequiredOnOutputs: entries that are now optional are removed from a
                // copy of the required list. The copy is written back through its setter only when
                // it shrank; for example, optional [c] with required [a, c] gives required [a].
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

        [StringList("OutcomePaths")]
        [PropertyClassification(5, "Not Used Outcome Scenarios", new string[] {
                "Data"})]
        public string[] NotUsedOnOutputs
        {
            get
            {
                // Unused scenarios are the outcome paths found in neither list, in OutcomePaths
                // order. For paths [x, y, z], required [x] and optional [y], the result is [z].
                // Null lists and a null OutcomePaths count as empty.
                string[] usedPaths = (this.optionalOnOutputs ?? new string[0]).Concat(this.requiredOnOutputs ?? new string[0]).ToArray();
                return (this.OutcomePaths ?? new string[0]).Where(p => !usedPaths.Contains(p)).ToArray();
            }
            set
            {
                // Each name given is removed from both the required and optional copies; names
                // found in neither list change nothing, and nothing is ever added. Setting [x]
                // with required [x] and optional [y] leaves required empty and optional [y].
                List<string> requiredOnOutputsList = new List<string>(this.requiredOnOutputs ?? new string[0]);
                List<string> optionalOnOutputsList = new List<string>(this.optionalOnOutputs ?? new string[0]);
                foreach (string outcome in value ?? new string[0])
                {
                    if (requiredOnOutputsList.Contains(outcome))
                        requiredOnOutputsList.Remove(outcome);

                    if (optionalOnOutputsList.Contains(outcome))
                        optionalOnOutputsList.Remove(outcome);
                }
                // Each list goes back through its own setter only when it shrank, so the pruning
                // and notifications there run just for real changes.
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
