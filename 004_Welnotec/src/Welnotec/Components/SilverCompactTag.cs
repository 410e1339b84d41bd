using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor.Design.Form;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Properties.Providers;
using TorveNor.Design.Validation.Rules;
using TorveNor.Utilities;
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Welnotec.Components
{
    /// <summary>
    /// A component that that represents a list of checkboxes, where the tags are loaded from an external source or a drop-down containing a list of tags
    /// </summary>
    public class SilverCompactTag : ContentBase<Object>
    {
        /// <summary>
        /// Tag-picker component: tags come from a static list or from data, and each outcome
        /// scenario is marked required, optional or unused.
        /// </summary>
        private String dataName;
        private bool staticInput = false;
        private String[] tags;
        private Dictionary<string, string> tagsData;
        private String[] requiredOnOutputs;
        private String[] optionalOnOutputs;
        private String[] paths;
        private String[] outcomePaths;
        private bool restrictedTagsOnly = false;
        private string restrictByType = null;
        private CompactTagOutputType outputType = CompactTagOutputType.String;

        /// <summary>
        /// Has an empty body, so outcomePaths stays unassigned here and OutcomePaths reads null.
        /// </summary>
        public void FillOutcomePaths()
        {

        }

        public override void Read(TorveNor.Design.ConfigurationStorage.ReadStream stream)
        {
            base.Read(stream);
            // Read without a ContainsValue check; these three keys are the ones Save writes.
            requiredOnOutputs = stream.GetValue<String[]>("RequiredOnOutputs");
            optionalOnOutputs = stream.GetValue<String[]>("OptionalOnOutputs");
            paths = stream.GetValue<String[]>("Paths");
        }

        public override void Save(TorveNor.Design.ConfigurationStorage.WriteStream stream)
        {
            base.Save(stream);
            stream.Add("RequiredOnOutputs", requiredOnOutputs);
            stream.Add("OptionalOnOutputs", optionalOnOutputs);
            stream.Add("Paths", paths);
        }


        /// <summary>
        /// Type the name of the data variable you would like to map this component's selected scenario to.
        /// </summary>
        [WritableValue()]
        [PropertyClassification(2, "Data Name", new string[] { "Data" })]
        public String DataName
        {
            get
            {
                return dataName ?? string.Empty;
            }
            set
            {
                // Stores an empty string for null, and also notifies InputData and
                // OutcomeScenarios, which depend on this name.
                dataName = value ?? string.Empty;
                OnPropertyChanged("DataName");
                OnPropertyChanged("InputData");
                OnPropertyChanged("OutcomeScenarios");
            }
        }

        /// <summary>
        /// Check this option if you would like to use a list of static values for the scenarios, Tags. The Tags that you define here will be used to populate a multi-select input for users to place a selection of scenarios into the DataName variable.
        /// </summary>
        [PropertyClassification(1, "Static Input", new string[] { "Data" })]
        [WritableValue()]
        public virtual bool StaticInput
        {
            get
            {
                return staticInput;
            }
            set
            {
                staticInput = value;
                OnPropertyChanged("StaticInput");

                // Turning static input off clears both Tags and TagsData, so switching back on
                // starts with no tags.
                if (!staticInput)
                {
                    Tags = null;
                    TagsData = null;
                }

                OnPropertyChanged("InputData");
            }
        }

        /// <summary>
        /// Specify values for each of the scenarios using the editor next to this field. The selected values are saved to the DataName variable you select below.
        /// </summary>
        [WritableValue]
        [PropertyHidden()]
        public String[] Tags
        {
            get { return tags; }
            set
            {
                tags = value;
                OnPropertyChanged("Tags");
            }
        }

        /// <summary>
        /// A dynamic version of Tags where you can specify a separte value for each scenario - you still check the Scenarios to expose to users.
        /// </summary>
        [PropertyHiddenByValue("StaticInput", true, false)]
        [FormTagsEditor()]
        [PropertyClassification(1, "Tags", new string[] { "Data" })]
        [WritableValue]
        public Dictionary<string, string> TagsData
        {
            get
            {
                // Builds the dictionary lazily from Tags, each value null, only when it is unset
                // and Tags is non-empty. A duplicate tag would make Add throw.
                if (tagsData == null && Tags != null && Tags.Length > 0)
                {
                    if (tagsData == null)
                        tagsData = new Dictionary<string, string>();

                    foreach (var tag in Tags)
                    {
                        tagsData.Add(tag, null);
                    }
                }

                return tagsData;
            }
            set
            {
                tagsData = value;
                OnPropertyChanged("TagsData");
            }
        }

        /// <summary>
        /// Ignore this property.
        /// </summary>
        [PropertyHidden]
        public String[] Paths
        {
            // Reads as an empty array instead of null.
            get { return paths == null ? new string[0] : paths; }
            set
            {
                paths = value;
                OnPropertyChanged("Paths");
            }
        }

        /// <summary>
        /// Ignore this property.
        /// </summary>
        [PropertyHidden]
        public String[] OutcomePaths
        {
            get
            {
                FillOutcomePaths();
                return outcomePaths;
            }
            set
            {
                // Assignments are ignored; the value comes only from the getter.
                ;
            }
        }

        /// <summary>
        /// Select the scenarios that a user must select in the component.
        /// </summary>
        [PropertyClassification(3, "Required Outcome Scenarios", new string[] { "Data" })]
        [StringListAttribute("OutcomePaths")]
        public String[] RequiredOnOutputs
        {
            get { return requiredOnOutputs; }
            set
            {
                // Equal arrays return early; this also stops the loop between RequiredOnOutputs
                // and OptionalOnOutputs, whose setters call each other.
                if (ArrayUtilities.AreEqual<string>(requiredOnOutputs, value))
                    return;

                requiredOnOutputs = value;
                OnPropertyChanged("RequiredOnOutputs");

                // Removes newly required scenarios from the optional list so no scenario is in
                // both. Example: optional {A,B}, required set to {B} gives optional {A}.
                List<string> list = new List<string>(optionalOnOutputs ?? new string[0]);
                foreach (string s in requiredOnOutputs ?? new string[0])
                {
                    if (list.Contains(s))
                        list.Remove(s);
                }

                // Reassigns only when something was removed, to avoid a needless update of the
                // other list.
                if ((optionalOnOutputs ?? new string[0]).Length != list.Count)
                    OptionalOnOutputs = list.ToArray();

                OnPropertyChanged("NotUsedOnOutputs");
                OnPropertyChanged("OutcomeScenarios");
            }
        }

        /// <summary>
        /// Select the scenarios that a user may select in the component.
        /// </summary>
        [PropertyClassification(4, "Optional Outcome Scenarios", new string[] { "Data" })]
        [StringListAttribute("OutcomePaths")]
        public String[] OptionalOnOutputs
        {
            get { return optionalOnOutputs; }
            set
            {
                if (ArrayUtilities.AreEqual<string>(optionalOnOutputs, value))
                    return;

                optionalOnOutputs = value;
                OnPropertyChanged("OptionalOnOutputs");
                OnPropertyChanged("UseAdditionalOutputProperties");

                // Same rule as above but reversed: scenarios made optional are removed from the
                // required list.
                List<string> list = new List<string>(requiredOnOutputs ?? new string[0]);
                foreach (string s in optionalOnOutputs ?? new string[0])
                {
                    if (list.Contains(s))
                        list.Remove(s);
                }

                if ((requiredOnOutputs ?? new string[0]).Length != list.Count)
                    RequiredOnOutputs = list.ToArray();

                OnPropertyChanged("NotUsedOnOutputs");
                OnPropertyChanged("OutcomeScenarios");
            }
        }

        /// <summary>
        /// Scenarios that are not being used in the component.
        /// </summary>
        [PropertyClassification(5, "Not Used Outcome Scenarios", new String[] { "Data" })]
        [StringListAttribute("OutcomePaths")]
        public String[] NotUsedOnOutputs
        {
            get
            {
                // Unused scenarios are the outcome paths in neither list, so this returns empty
                // while OutcomePaths is null.
                var usedPaths = (optionalOnOutputs ?? new string[0]).Concat(requiredOnOutputs ?? new string[0]).ToArray();
                return (OutcomePaths ?? new string[0]).Where(p => !usedPaths.Contains(p)).ToArray();
            }
            set
            {
                // Setting scenarios as unused removes them from both lists; names already absent
                // leave those lists unchanged.
                List<string> remainingRequired = new List<string>(requiredOnOutputs ?? new string[0]);
                List<string> remainingOptional = new List<string>(optionalOnOutputs ?? new string[0]);

                foreach (string s in value ?? new string[0])
                {
                    if (remainingRequired.Contains(s))
                        remainingRequired.Remove(s);

                    if (remainingOptional.Contains(s))
                        remainingOptional.Remove(s);
                }

                if ((requiredOnOutputs ?? new string[0]).Length != remainingRequired.Count)
                    RequiredOnOutputs = remainingRequired.ToArray();

                if ((optionalOnOutputs ?? new string[0]).Length != remainingOptional.Count)
                    OptionalOnOutputs = remainingOptional.ToArray();

                OnPropertyChanged("NotUsedOnOutputs");
                OnPropertyChanged("OutcomeScenarios");
            }
        }

        [PropertyClassification(1, "Restrict Tags", new string[] { "Restricted Tags Only" })]
        [WritableValue()]
        public bool RestrictedTagsOnly
        {
            get
            {
                return restrictedTagsOnly;
            }
            set
            {
                restrictedTagsOnly = value;
                OnPropertyChanged("RestrictedTagsOnly");
            }
        }

        [PropertyClassification(1, "Restrict Tags", new string[] { "Restricted Tags Only" })]
        [PropertyHiddenByValue("RestrictedTagsOnly", true, false)]
        [TypePickerEditor(TypeCategory.Data)]
        [WritableValue()]
        public string RestrictByType
        {
            get
            {
                return restrictByType;
            }
            set
            {
                restrictByType = value;
                OnPropertyChanged("RestrictByType");
            }
        }

        /// <summary>
        /// Select String or Object to change the data type for the output.
        /// </summary>
        [PropertyClassification(10, "OutPut Data Type", new string[] { "Data" })]
        [WritableValue()]
        public CompactTagOutputType OutPutDataType
        {
            get { return outputType; }
            set
            {
                outputType = value;
                OnPropertyChanged("OutPutDataType");
            }
        }

    }
}
