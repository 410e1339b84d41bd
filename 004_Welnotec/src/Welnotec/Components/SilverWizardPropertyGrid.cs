/*
 * Configures a wizard-style property grid: where its input object comes from, the output data
 * name, the button captions, and how outcome paths are split into required, optional and unused
 * scenarios. The required and optional setters keep the two lists disjoint: each removes from the
 * other list whatever it now holds. NotUsedOnOutputs is derived as the outcome paths in neither
 * list, and setting it strips its items from both. Read and Save persist the two lists, Type and
 * the two captions by key, with the next caption wrapped in a SilverWizardNextButton object.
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
    public class SilverWizardPropertyGrid : ContentBase<object>
    {
        #region Properties

        public void FillOutcomePaths() { ; }

        /// <summary>
        /// Outcome names marked required; the setters keep this array and optionalOnOutputs free of
        /// shared items.
        /// </summary>
        private string[] requiredOnOutputs;
        private string[] optionalOnOutputs;
        private DecisionsType type;
        private string inputDataName;
        private string outputDataName;
        private object editedObject;
        private DataFrom dataFrom;
        private string providerIdDataName;
        private string[] paths;
        private string[] outcomePaths;
        private string nextButton;
        private string previousButton;
        /// <summary>
        /// Caption pair that Read and Save persist; only the next caption is stored inside a
        /// wrapper object.
        /// </summary>
        private string wizardNextButtonName;
        private string wizardPreviousButtonName;
        private bool previousButtonOnFirstScreen;

        #endregion Properties

        /// <summary>
        /// Restores the base state and then the fields Save writes. It assigns them directly, so no
        /// setter logic or notification runs and the two lists are taken as stored, without the
        /// disjointness pass.
        /// </summary>
        public override void Read(TorveNor.Design.ConfigurationStorage.ReadStream stream)
        {
            base.Read(stream);
            this.requiredOnOutputs = stream.GetValue<string[]>("RequiredOnOutputs");
            this.optionalOnOutputs = stream.GetValue<string[]>("OptionalOnOutputs");
            this.type = stream.GetValue<DecisionsType>("Type");
            // A missing "WizardNextButton" value leaves the next caption unset.
            SilverWizardNextButton wizardNextButton = stream.GetValue<SilverWizardNextButton>("WizardNextButton");
            this.wizardNextButtonName = wizardNextButton == null ? null : wizardNextButton.NextCaption;
            // Read from the key "PreviousButton", which must match the key Save uses.
            this.wizardPreviousButtonName = stream.GetValue<string>("PreviousButton");
        }

        /// <summary>
        /// Saves the two outcome lists, Type and the two button captions under the keys Read looks
        /// up.
        /// </summary>
        public override void Save(TorveNor.Design.ConfigurationStorage.WriteStream stream)
        {
            base.Save(stream);
            stream.Add("RequiredOnOutputs", requiredOnOutputs);
            stream.Add("OptionalOnOutputs", optionalOnOutputs);
            stream.Add("Type", type);
            // A wrapper is written even when the caption is null; Read then takes NextCaption back
            // out of it.
            stream.Add("WizardNextButton", new SilverWizardNextButton { NextCaption = wizardNextButtonName });
            stream.Add("PreviousButton", wizardPreviousButtonName);
        }

        [PropertyClassification(0, "Input Data From", new string[] { "Input Data" })]
        [WritableValue]
        public DataFrom InputDataFrom
        {
            get { return this.dataFrom; }
            set
            {
                // Besides its own name, this also signals InputData and OutcomeScenarios so that
                // anything bound to those names recomputes.
                this.dataFrom = value;
                this.OnPropertyChanged("InputDataFrom");
                this.OnPropertyChanged("InputData");
                this.OnPropertyChanged("OutcomeScenarios");
            }
        }

        [PropertyClassification(1, "Context ProviderId Data Name", new string[] { "Input Data" })]
        [WritableValue]
        [TorveNor.Design.Properties.PropertyHiddenByValue("InputDataFrom", DataFrom.ContextProviderId, false)]
        public string ContextProviderIdDataName
        {
            get { return this.providerIdDataName; }
            set
            {
                this.providerIdDataName = value;
                this.OnPropertyChanged("ContextProviderIdDataName");
                this.OnPropertyChanged("InputData");
            }
        }

        [PropertyClassification(1, "Type", new string[] { "Input Data" })]
        [WritableValue]
        [PropertyHiddenByValue("InputDataFrom", DataFrom.Object, false)]
        [PropertyEditor("Welnotec.Editors.DecisionsTypePickerEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        public DecisionsType Type
        {
            get { return this.type; }
            set
            {
                // Raises the same extra pair as InputDataFrom, InputData and OutcomeScenarios.
                this.type = value;
                this.OnPropertyChanged("Type");
                this.OnPropertyChanged("InputData");
                this.OnPropertyChanged("OutcomeScenarios");
            }
        }

        [PropertyClassification(2, "Input Data Name", new string[] { "Input Data" })]
        [WritableValue]
        [PropertyHiddenByValue("InputDataFrom", DataFrom.Object, false)]
        public string InputDataName
        {
            get { return this.inputDataName; }
            set
            {
                this.inputDataName = value;
                this.OnPropertyChanged("InputDataName");
                this.OnPropertyChanged("InputData");
            }
        }

        [PropertyClassification(0, "Output Data Name", new string[] { "Output Data" })]
        [WritableValue]
        public string OutputDataName
        {
            get { return this.outputDataName; }
            set
            {
                this.outputDataName = value;
                this.OnPropertyChanged("OutputDataName");
                this.OnPropertyChanged("OutcomeScenarios");
            }
        }

        [PropertyHidden]
        public string[] Paths
        {
            // Null reads as an empty array so callers can enumerate it without a check; the setter
            // still stores null.
            get { return this.paths == null ? new string[] { } : this.paths; }
            set
            {
                this.paths = value;
                this.OnPropertyChanged("Paths");
            }
        }

        [PropertyHidden]
        public string[] OutcomePaths
        {
            get
            {
                this.FillOutcomePaths();
                return this.outcomePaths;
            }
            set { ;}
        }

        [PropertyClassification(3, "Required Outcome Scenarios", new string[] { "Output Data" })]
        [StringList("OutcomePaths")]
        public string[] RequiredOnOutputs
        {
            get { return this.requiredOnOutputs; }
            set
            {
                // Equal arrays return at once. Together with the count checks below, this keeps
                // this setter and OptionalOnOutputs from calling each other back without end.
                if (ArrayUtilities.AreEqual(this.requiredOnOutputs, value))
                    return;
                this.requiredOnOutputs = value;
                this.OnPropertyChanged("RequiredOnOutputs");
                // Starts from the optional list and drops each item that is now required; for
                // example, optional {A,B,C} with required set to {B} gives {A,C}. Remove drops
                // only the first match, so optional {B,B} with required {B} keeps one B.
                List<string> allOutcomeScenariosToGoIn = new List<string>(this.optionalOnOutputs ?? new string[] { });
                foreach (string item in this.requiredOnOutputs ?? new string[] { })
                {
                    if (allOutcomeScenariosToGoIn.Contains(item))
                        allOutcomeScenariosToGoIn.Remove(item);
                }
                // Items are only ever removed, so a count change means something was removed. With
                // {A,C} (2 against 3), OptionalOnOutputs is set, and its own pass finds nothing to
                // take out of required, so the exchange stops there.
                if ((this.optionalOnOutputs ?? new string[] { }).Length != allOutcomeScenariosToGoIn.Count)
                    this.OptionalOnOutputs = allOutcomeScenariosToGoIn.ToArray();

                // NotUsedOnOutputs is computed from the two lists, so it is announced here rather
                // than assigned.
                this.OnPropertyChanged("NotUsedOnOutputs");
                this.OnPropertyChanged("OutcomeScenarios");
            }
        }

        [PropertyClassification(4, "Optional Outcome Scenarios", new string[] { "Output Data" })]
        [StringList("OutcomePaths")]
        public string[] OptionalOnOutputs
        {
            get { return this.optionalOnOutputs; }
            set
            {
                // Mirrors RequiredOnOutputs: an item moved into the optional list is taken out of
                // the required one.
                if (ArrayUtilities.AreEqual(this.optionalOnOutputs, value))
                    return;
                this.optionalOnOutputs = value;
                this.OnPropertyChanged("OptionalOnOutputs");
                // UseAdditionalOutputProperties is raised only from this setter.
                this.OnPropertyChanged("UseAdditionalOutputProperties");

                // For example, required {X,Y} with optional set to {Y,Z}: the copy becomes {X},
                // and because 1 differs from 2, RequiredOnOutputs is set to {X}. Its pass finds no
                // X in {Y,Z}, so it writes nothing back.
                List<string> allOutcomeScenariosToGoIn = new List<string>(this.requiredOnOutputs ?? new string[] { });
                foreach (var item in this.optionalOnOutputs ?? new string[] { })
                {
                    if (allOutcomeScenariosToGoIn.Contains(item))
                        allOutcomeScenariosToGoIn.Remove(item); 
                }
                if((this.requiredOnOutputs ?? new string[]{}).Length != allOutcomeScenariosToGoIn.Count)
                   this.RequiredOnOutputs = allOutcomeScenariosToGoIn.ToArray();

                this.OnPropertyChanged("NotUsedOnOutputs");
                this.OnPropertyChanged("OutcomeScenarios");

            }
        }

        [PropertyClassification(5, "Not Used Outcome Scenarios", new string[] { "Output Data" })]
        [StringList("OutcomePaths")]
        public string[] NotUsedOnOutputs
        {
            get
            {
                // Keeps the outcome paths found in neither list; for example, paths {A,B,C,D},
                // optional {A} and required {C} give {B,D}. A null OutcomePaths yields an empty
                // array.
                var usedPaths = (this.optionalOnOutputs ?? new string[] { }).Concat(this.requiredOnOutputs ?? new string[] { }).ToArray();
                return (this.OutcomePaths ?? new string[] { }).Where(p => !usedPaths.Contains(p)).ToArray();
            }
            set
            {
                // The given array is not stored; each item in it is removed from both lists, and
                // items in neither list are ignored. For example, required {A,B}, optional {C} and
                // value {B,C} leave required {A} and optional empty.
                List<string> allRequired = new List<string>(this.requiredOnOutputs ?? new string[] { });
                List<string> allOptional = new List<string>(this.optionalOnOutputs ?? new string[] { });

                foreach (var item in value ?? new string[] { })
                {
                    if (allRequired.Contains(item))
                        allRequired.Remove(item);
                    if (allOptional.Contains(item))
                        allOptional.Remove(item);
                }

                // Changes go through the public setters so their disjointness pass and
                // notifications run; lists whose count is unchanged are not reassigned.
                if ((this.requiredOnOutputs ?? new string[] { }).Length != allRequired.Count)
                    this.RequiredOnOutputs = allRequired.ToArray();
                if ((this.optionalOnOutputs ?? new string[] { }).Length != allOptional.Count)
                    this.OptionalOnOutputs = allOptional.ToArray();

                this.OnPropertyChanged("NotUsedOnOutputs");
                this.OnPropertyChanged("OutcomeScenarios");

            }
        }

        [PropertyClassification(3, "Previous Button Visible On First Screen", new string[] { "Input Data" })]
        [WritableValue]
        public bool PreviousButtonOnFirstScreen
        {
            get { return this.previousButtonOnFirstScreen; }
            set
            {
                this.previousButtonOnFirstScreen = value; 
                this.OnPropertyChanged("PreviousButtonOnFirstScreen");
            }
        }

        /// <summary>
        /// Plain accessors with no change notification; these captions reach storage only through
        /// Read and Save.
        /// </summary>
        [PropertyHidden]
        public string WizardNextButtonName
        {
            get
            {
                return wizardNextButtonName;
            }
            set
            {
                wizardNextButtonName = value;
            }
        }

        [PropertyHidden]
        public string WizardPreviousButtonName
        {
            get
            {
                return wizardPreviousButtonName;
            }
            set
            {
                wizardPreviousButtonName = value;
            }
        }
    }
}
