/*
 * Holds the designer settings of a multi-file upload form component: data name, output format,
 * per-file size limit and the division of outcome paths into required, optional and unused lists.
 * The required and optional setters prune each other, so a path does not stay in both after one of
 * them is set. NotUsedOnOutputs is computed from OutcomePaths minus both lists. Read and Save
 * persist the two lists after the base class data. A nested ProgressBarValues class carries a file
 * name and two progress strings, each with its own change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.Properties;
using System.ComponentModel;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Data.ORMapper;
using TorveNor.Data.ORMapper.ObjectPersistence;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Utilities;
using TorveNor.Decisions.Design;


namespace Welnotec.Components
{
    public class SilverMultiFileUpload: ContentBase<object>
    {
        [PropertyClassification(3, "Max FileSize(KB)", "Data")]
        [WritableValue]
        [PropertyHiddenByValue("MultiOutputType",MultiFileOutputType.FileReference,true)]
        public int MaxFileSize
        {
            get {
                // The getter itself replaces 0 with 1024 and stores it, so assigning 0 reads back
                // as 1024. Negative values are returned unchanged.
                if (maxFileSize == 0)
                    maxFileSize = 1024;
                return maxFileSize; }
            set
            {
                maxFileSize = value;
                OnPropertyChanged("MaxFileSize");
            }
        }

        [PropertyClassification(2, "OutputType", "Data")]
        [WritableValue]
        public MultiFileOutputType MultiOutputType
        {
            get { return this.multiFileOutputType; }
            set
            {
                this.multiFileOutputType = value;
                OnPropertyChanged("MultiOutputType");
                // Changing the output type also notifies OutcomeScenarios, as DataName does below.
                OnPropertyChanged("OutcomeScenarios");
            }
        }

        [WritableValue]
        [PropertyClassification(0, "DataName", "Data")]
        public string DataName
        {
            get { return dataName; }
            set
            {
                this.dataName = value;
                OnPropertyChanged("DataName");
                OnPropertyChanged("OutcomeScenarios");
            }
        }

        [PropertyHidden]
        public Dictionary<string, object> AsyncDataDictionary { get; set; }

        [PropertyHidden]
        public string[] Paths
        {
            // Null is reported as a new empty array, which is not stored in the field.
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
                // FillOutcomePaths runs on every read before the field is returned. Assignments
                // are dropped by the empty setter.
                FillOutcomePaths();
                return outcomePaths;
            }
            set { }
        }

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
                // The AreEqual guard is what stops this setter and OptionalOnOutputs from
                // reassigning each other forever.
                if (ArrayUtilities.AreEqual(this.requiredOnOutputs, value))
                    return;
                this.requiredOnOutputs = value;
                OnPropertyChanged("RequiredOnOutputs");

                // Example: optional {X, Y, Z} and new required {Y, Z} leave optional {X}. That
                // list is then assigned through OptionalOnOutputs because its length changed from
                // 3 to 1.
                var optionalPaths = new List<string>(this.optionalOnOutputs ?? new string[] { });
                foreach (var path in this.requiredOnOutputs ?? new string[] { })
                {
                    if (optionalPaths.Contains(path))
                        optionalPaths.Remove(path);
                }
                // When nothing overlapped the lengths match and OptionalOnOutputs is left alone,
                // so no extra notifications fire.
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

                // This mirrors the required setter: paths just marked optional leave the required
                // list, and required is reassigned only if it shrank.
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
                // Example: OutcomePaths {P1, P2}, optional {P2} and an empty required list yield
                // {P1}. Null lists count as empty.
                var usedPaths = (this.optionalOnOutputs ?? new string[] { })
                    .Concat(this.requiredOnOutputs ?? new string[] { }).ToArray();
                return (OutcomePaths ?? new string[] { }).Where(p => !usedPaths.Contains(p)).ToArray();
            }
            set
            {
                // Setting this list removes the given paths from both other lists instead of
                // storing them. With value null nothing is removed, but the notifications still
                // fire.
                var requiredPaths = new List<string>(this.requiredOnOutputs ?? new string[] { });
                var optionalPaths = new List<string>(this.optionalOnOutputs ?? new string[] { });
                foreach (var path in value ?? new string[] { })
                {
                    if (requiredPaths.Contains(path))
                        requiredPaths.Remove(path);
                    if (optionalPaths.Contains(path))
                        optionalPaths.Remove(path);
                }
                if ((this.requiredOnOutputs ?? new string[] { }).Length != requiredPaths.Count)
                    this.RequiredOnOutputs = requiredPaths.ToArray();
                if ((this.optionalOnOutputs ?? new string[] { }).Length != optionalPaths.Count)
                    this.OptionalOnOutputs = optionalPaths.ToArray();

                OnPropertyChanged("NotUsedOnOutputs");
                OnPropertyChanged("OutcomeScenarios");
            }
        }

        public override void Read(ReadStream stream)
        {
            base.Read(stream);
            // Direct field writes skip the setters, so loading neither prunes the lists against
            // each other nor raises notifications.
            this.requiredOnOutputs = stream.GetValue<string[]>("RequiredOnOutputs");
            this.optionalOnOutputs = stream.GetValue<string[]>("OptionalOnOutputs");
        }

        public override void Save(WriteStream stream)
        {
            base.Save(stream);
            // These keys mirror Read. The output type, size limit and data name are not written by
            // this override.
            stream.Add("RequiredOnOutputs", requiredOnOutputs);
            stream.Add("OptionalOnOutputs", optionalOnOutputs);
        }

        /// <summary>
        /// Members start at 1, and the field initializer picks FileData, so a new instance begins
        /// with FileData output.
        /// </summary>
        public enum MultiFileOutputType{

            FileData = 1,
            FileReference = 2
        }

        /// <summary>
        /// A standalone bindable holder for one file's progress display. All three values are
        /// strings, and every setter notifies even when the value is unchanged.
        /// </summary>
        public class ProgressBarValues : INotifyPropertyChanged
        {

            string fileName;
            public string FileName
            {
                get { return fileName; }
                set
                {
                    fileName = value;
                    OnPropertyChanged("FileName");
                }
            }

            string percentValue;
            public string PercentValue
            {
                get { return percentValue; }
                set
                {
                    percentValue = value;
                    OnPropertyChanged("PercentValue");
                }
            }

            string progressValue;
            public string ProgressValue
            {
                get { return progressValue; }
                set {
                    progressValue = value;
                    OnPropertyChanged("ProgressValue");
                }
            }


            public event PropertyChangedEventHandler PropertyChanged;

            private void OnPropertyChanged(string propname)
            {
                // With no subscriber the event is null and nothing is raised.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propname));
            }
        }

        
        /// <summary>
        /// 1024 is also the value the getter substitutes for 0.
        /// </summary>
        int maxFileSize = 1024;


        MultiFileOutputType multiFileOutputType = MultiFileOutputType.FileData;

        string dataName;

        string[] requiredOnOutputs;

        string[] optionalOnOutputs;
        string[] paths;
        string[] outcomePaths;
    }
}
