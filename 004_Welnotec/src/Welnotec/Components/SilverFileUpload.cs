/*
 * Holds the designer settings of a single-file upload form component: a data name, label, output
 * format, size limit and the split of outcome paths into required, optional and unused lists.
 * Property setters raise change notifications, and several of them also raise one for
 * OutcomeScenarios so anything bound to it is re-queried. RequiredOnOutputs and OptionalOnOutputs
 * keep each other disjoint by removing from the other list whatever one receives. NotUsedOnOutputs
 * is derived from OutcomePaths minus both lists. Read and Save persist those two arrays after the
 * base class has handled its own data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.Properties;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Data.ORMapper;
using TorveNor.Data.ORMapper.ObjectPersistence;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Utilities;

namespace Welnotec.Components
{
    public sealed class SilverFileUpload : ContentBase<object>
    {
        [PropertyClassification(0, "DataName", "Data")]
        [WritableValue]
        public string DataName
        {
            get { return dataName; }
            set
            {
                dataName = value;
                OnPropertyChanged("DataName");
                OnPropertyChanged("OutcomeScenarios");
            }
        }

        [PropertyClassification(1, "File Label", "Data")]
        [WritableValue]
        public string FileLabel
        {
            get { return fileLabel; }
            set
            {
                fileLabel = value;
                OnPropertyChanged("FileLabel");
            }
        }

        [WritableValue]
        [PropertyClassification(2, "OutputType", "Data")]
        public FileOutputType OutputType
        {
            // FileOutputType has no member with value 0, so a field left at
            // default(FileOutputType) reads back as ByteArray. A new instance starts at FileData
            // through the field initializer.
            get { return (this.outputType == default(FileOutputType)) ? FileOutputType.ByteArray : outputType; }
            set { ChangeProperty(ref this.outputType, value, "OutputType", "OutcomeScenarios"); }
        }

        [WritableValue]
        [PropertyHiddenByValue("OutputType", FileOutputType.FileReference, true)]
        [PropertyClassification(3, "Max FileSize(KB)", "Data")]
        public int MaxFileSize
        {
            get { return maxFileSize; }
            set
            {
                maxFileSize = value;
                OnPropertyChanged("MaxFileSize");
            }
        }

        [PropertyHidden]
        public string[] Paths
        {
            // A null backing array is reported as a new empty array, so callers can enumerate
            // without a null check. That empty array is not stored.
            get { return paths == null ? new string[] { } : paths; }
            set
            {
                paths = value;
                OnPropertyChanged("Paths");
            }
        }

        [PropertyHidden]
        public string[] OutcomePaths
        {
            get
            {
                // The getter runs FillOutcomePaths before each read and then returns the backing
                // field. The setter below discards whatever is assigned.
                FillOutcomePaths();
                return outcomePaths;
            }
            set { }
        }

        [PropertyHidden]
        public Dictionary<string, object> AsyncDataDictionary { get; set; }

        public void FillOutcomePaths()
        {
        }

        [PropertyClassification(3, "Required Outcome Scenarios", "Data")]
        [StringList("OutcomePaths")]
        public string[] RequiredOnOutputs
        {
            get
            {
                return requiredOnOutputs;
            }
            set
            {
                // Returns early when ArrayUtilities.AreEqual considers the old and new arrays
                // equal. This is what ends the back-and-forth between this setter and
                // OptionalOnOutputs.
                if (ArrayUtilities.AreEqual(this.requiredOnOutputs, value))
                    return;
                this.requiredOnOutputs = value;
                OnPropertyChanged("RequiredOnOutputs");

                // Any newly required path is removed from the optional list. Example: setting
                // required to {A} while optional is {A, B} gives optional {B}. List.Remove drops
                // only one occurrence per required path.
                var optionalPaths = new List<string>(this.optionalOnOutputs ?? new string[] { });
                foreach (var path in this.requiredOnOutputs ?? new string[] { })
                {
                    if (optionalPaths.Contains(path))
                        optionalPaths.Remove(path);
                }
                // OptionalOnOutputs is reassigned only when something was removed. Its setter then
                // finds no overlap with the required list and leaves it unchanged, so the cascade
                // stops after one round.
                if ((this.optionalOnOutputs ?? new string[] { }).Length != optionalPaths.Count)
                    this.OptionalOnOutputs = optionalPaths.ToArray();

                OnPropertyChanged("NotUsedOnOutputs");
                OnPropertyChanged("OutcomeScenarios");
            }
        }

        [PropertyClassification(4, "Optional Outcome Scenarios", "Data")]
        [StringList("OutcomePaths")]
        public string[] OptionalOnOutputs
        {
            get
            {
                return optionalOnOutputs;
            }
            set
            {
                if (ArrayUtilities.AreEqual(this.optionalOnOutputs, value))
                    return;
                this.optionalOnOutputs = value;
                OnPropertyChanged("OptionalOnOutputs");
                OnPropertyChanged("UseAdditionalOutputProperties");

                var requiredPaths = new List<string>(this.requiredOnOutputs ?? new string[] { });
                foreach (var path in this.optionalOnOutputs ?? new string[] { })
                {
                    if (requiredPaths.Contains(path))
                        requiredPaths.Remove(path);
                }
                if ((this.requiredOnOutputs ?? new string[] { }).Length != requiredPaths.Count)
                    this.RequiredOnOutputs = requiredPaths.ToArray();

                OnPropertyChanged("NotUsedOnOutputs");
                OnPropertyChanged("OutcomeScenarios");
            }
        }

        [PropertyClassification(5, "Not Used Outcome Scenarios", "Data")]
        [StringList("OutcomePaths")]
        public string[] NotUsedOnOutputs
        {
            get
            {
                // Unused paths are OutcomePaths with every required or optional entry filtered
                // out. Example: OutcomePaths {A, B, C}, required {A} and optional {C} give {B}.
                var usedPaths = (this.optionalOnOutputs ?? new string[] { })
                    .Concat(this.requiredOnOutputs ?? new string[] { }).ToArray();
                return (OutcomePaths ?? new string[] { }).Where(p => !usedPaths.Contains(p)).ToArray();
            }
            set
            {
                // Assigning here stores nothing. Each listed path is pulled out of both the
                // required and optional lists, and a null value removes nothing.
                var requiredPaths = new List<string>(this.requiredOnOutputs ?? new string[] { });
                var optionalPaths = new List<string>(this.optionalOnOutputs ?? new string[] { });
                foreach (var path in value ?? new string[] { })
                {
                    if (requiredPaths.Contains(path))
                        requiredPaths.Remove(path);
                    if (optionalPaths.Contains(path))
                        optionalPaths.Remove(path);
                }
                // Each list is written back through its property only if it shrank, so the other
                // list's cross-check and notifications run as usual.
                if ((this.requiredOnOutputs ?? new string[] { }).Length != requiredPaths.Count)
                    this.RequiredOnOutputs = requiredPaths.ToArray();
                if ((this.optionalOnOutputs ?? new string[] { }).Length != optionalPaths.Count)
                    this.OptionalOnOutputs = optionalPaths.ToArray();

                OnPropertyChanged("NotUsedOnOutputs");
                OnPropertyChanged("OutcomeScenarios");
            }
        }

        [PropertyClassification(6, "Run Rules On Change", "Data")]
        [WritableValue]
        [PropertyHiddenByValue("FormHasRules", false, true)]
        [StringList("AllRules")]
        public string[] RunCustomRulesOnValueChange
        {
            get { return validationRules; }
            set
            {
                // There is no equality check here, so every assignment raises the change
                // notification.
                validationRules = value;
                OnPropertyChanged("RunCustomRulesOnValueChange");
            }
        }


        string dataName;

        string fileLabel;

        int maxFileSize = 1024;

        private FileOutputType outputType = FileOutputType.FileData;

        string[] paths;

        string[] requiredOnOutputs;
        string[] optionalOnOutputs;
        private string[] outcomePaths;

        string[] validationRules;
        public override void Read(ReadStream stream)
        {
            base.Read(stream);
            // The arrays go straight into the fields, bypassing the setters. Loading therefore
            // raises no notifications and does not prune one list against the other.
            this.requiredOnOutputs = stream.GetValue<string[]>("RequiredOnOutputs");
            this.optionalOnOutputs = stream.GetValue<string[]>("OptionalOnOutputs");
        }

        public override void Save(WriteStream stream)
        {
            base.Save(stream);
            // These keys match those read in Read. No other property of this class is written
            // here.
            stream.Add("RequiredOnOutputs", requiredOnOutputs);
            stream.Add("OptionalOnOutputs", optionalOnOutputs);
        }

        public enum FileOutputType {
            
            /// <summary>
            /// Members start at 1, leaving 0 as the unset value that the OutputType getter maps to
            /// ByteArray.
            /// </summary>
            FileData = 1,
            ByteArray = 2,
            FileReference = 3,
            Base64 = 4
        }

    }
}
