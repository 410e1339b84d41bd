/*
 * Base for list components that holds their design-time settings: where list items come from,
 * which default item or items are preselected, and under which outcome scenarios the selected data
 * name is required, optional or not used. Items come either from a static list of trimmed strings
 * or from a named input of a chosen type. Setters go through ChangeProperty with the names of
 * dependent properties, and several setters update each other: StaticListItems, StaticDefaultItem
 * and OutputOnly stay in step, and the required and optional scenario lists drop paths taken by
 * the other. Read and Save persist the scenario lists, Type and SelectedItemDataName under fixed
 * keys after the base content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.ServiceLayer;
using TorveNor.Utilities;
using TorveNor.Utilities.IoC;
using TorveNor.Utilities.validation.Rules;
using Welnotec.Editors;

namespace Welnotec.Components
{
    [Writable]
    public abstract class ListBase<T> : ContentBase<T>
    {
        /// <summary>
        /// Restores base content first, then writes the scenario lists and Type straight into their
        /// fields, so none of the setters' cross-updates or notifications run during loading.
        /// </summary>
        public override void Read(ReadStream stream)
        {
            base.Read(stream);
            requiredOnOutputs = stream.GetValue<string[]>("RequiredOnOutputs");
            optionalOnOutputs = stream.GetValue<string[]>("OptionalOnOutputs");
            type = stream.GetValue<DecisionsType>("Type");

            // Streams without this key keep the current data name; when the key is present the
            // value goes through the setter and ChangeProperty.
            if(stream.ContainsValue("SelectedItemDataName"))
                this.SelectedItemDataName = stream.GetValue<string>("SelectedItemDataName"); 

        }

        /// <summary>
        /// Writes under the same keys Read looks up; renaming a key here without changing Read
        /// breaks loading of saved components.
        /// </summary>
        public override void Save(WriteStream stream)
        {
            base.Save(stream);
            stream.Add("RequiredOnOutputs", this.requiredOnOutputs);
            stream.Add("OptionalOnOutputs", this.optionalOnOutputs);
            stream.Add("Type", this.Type);
            stream.Add("SelectedItemDataName", SelectedItemDataName); 

        }

        private bool staticListItems;
        [WritableValue]
        [PropertyClassification(2, "Static List Items", new string[] { "Input Data" })]
        [PropertyHiddenByValue("HideStaticListItems", true, true)]
        public virtual bool StaticListItems
        {
            get { return staticListItems; }
            set
            {
                staticListItems = value;

                // The field is set before this cleanup, so when StaticDefaultItem is set false
                // below, its StaticListItems check already sees false and OutputOnly is left
                // alone. Clearing Items with null stores an empty array through the Items setter.
                if (!staticListItems)
                {
                    Items = null;
                    StaticDefaultItem = false;
                }

                OnPropertyChanged("StaticListItems");
                OnPropertyChanged("ShowSelectedItem");
                OnPropertyChanged("InputData");
            }
        }


        private DecisionsType type;
        [PropertyClassification(0, "Type", new string[] { "Input Data" })]
        [PropertyEditor("Welnotec.Editors.DecisionsTypePickerEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [WritableValue]
        public DecisionsType Type
        {
            get { return type; }
            set
            {
                 ChangeProperty(ref type, value, "Type", "InputData", "OutcomeScenarios"); 
            }
        }

        private bool outputOnly;
        [WritableValue]
        [PropertyClassification(1, "Output only", new string[] { "Output Data" })]
        public virtual bool OutputOnly
        {
            get
            {
                return outputOnly;
            }
            set
            {
                // With StaticListItems on, this keeps StaticDefaultItem in step: turning
                // OutputOnly off clears it when ChangeProperty reports a change, and setting
                // OutputOnly true sets it even if OutputOnly was already true. StaticDefaultItem's
                // setter sets OutputOnly back, so the two setters call each other.
                if (ChangeProperty(ref outputOnly, value, "OutputOnly", "InputData") && value == false && StaticListItems)
                {
                    StaticDefaultItem = false;
                }
                else if (value == true && StaticListItems)
                {
                    StaticDefaultItem = true;
                }
            }
        }

        private string displayField;
        [PropertyHiddenByValue("ShowDisplayMember", false, true)]
        [SelectStringEditor("Fields", SelectStringEditorType.Property, true)]
        [PropertyHiddenByValue("StaticListItems", true, true)]
        [WritableValue]
        [PropertyClassification(1, "Display Field", new string[] { "Input Data" })]
        public virtual string DisplayField
        {
            get
            {
                // Returns an empty string unless a display member applies and the list is not
                // static, but keeps the stored field, so the old value reads again once both
                // conditions allow it.
                return (this.ShowDisplayMember && !this.StaticListItems) ? displayField : string.Empty; 
            }
            set
            {
                 ChangeProperty(ref displayField, value, "DisplayField"); 

            }
        }

        private string[] fields;
        [PropertyHidden]
        [WritableValue]
        public string[] Fields
        {
            get { return fields; }
            set
            {
                // HideStaticListItems is computed from Fields, so it is named as a dependent here.
                ChangeProperty(ref fields, value, "Fields", "DisplayField", "HideStaticListItems"); 
            }
        }

        private string inputDataName;
        [PropertyHiddenByValue("StaticListItems", true, true)]
        [WritableValue]
        [PropertyClassification(0, "List Items Data Name", new string[] { "Input Data" })]
        public virtual string InputDataName
        {
            get { return inputDataName; }
            set
            {
                 ChangeProperty(ref inputDataName, value, "InputDataName", "InputData"); 
            }
        }

        private bool staticDefaultItem;
        [PropertyHiddenByValue("StaticListItems", true, false)]
        [WritableValue]
        [PropertyClassification(4, "Static Default Item(s)", new string[] { "Input Data" })]
        public virtual bool StaticDefaultItem
        {
            // Reads false whenever StaticListItems is off, whatever the stored field holds.
            get { return StaticListItems && staticDefaultItem; }
            set
            {


                // Turning this on sets OutputOnly true, but only when ChangeProperty reports a
                // change. Turning it off while StaticListItems is on sets OutputOnly false.
                if (ChangeProperty(ref staticDefaultItem, value, "StaticDefaultItem", "ShowSelectedItem", "InputData") && value == true)
                {
                    OutputOnly = true;
                }
                else if (value == false && StaticListItems)
                {
                    OutputOnly = false;
                }
            }
        }

        private string[] items;
        [WritableValue]
        [PropertyClassification(3, "List Items", new string[] { "Input Data" })]
        [PropertyHiddenByValue("StaticListItems", true, false)]
        public virtual string[] Items
        {
            // Never returns null; an unset list reads as an empty array.
            get { return items ?? new string[0]; }
            set
            {
                // Normalises input: null becomes an empty array, null entries become empty strings
                // and every entry is trimmed. For example, [" a ", null] is stored as ["a", ""].
                ChangeProperty(ref items, (value ?? new string[0]).Select(x => (x ?? string.Empty).Trim()).ToArray(), "Items"); 
            }
        }

        [PropertyHidden]
        public bool ShowSelectedItem
        {
            // Equals StaticDefaultItem, whose getter already requires StaticListItems.
            get { return (this.StaticDefaultItem && this.StaticListItems); }
        }

        private string selectedItem;
        /// <summary>
        /// SelectedItem and SelectedItems share the label Default Item and are both tied to
        /// IsSingleSelect, with opposite final flags.
        /// </summary>
        [PropertyHiddenByValue("StaticDefaultItem", true, false)]
        [PropertyClassification(5, "Default Item", new string[] { "Input Data" })]
        [SelectStringEditor("Items", SelectStringEditorType.Property, true)]
        [WritableValue]
        [PropertyHiddenByValue("IsSingleSelect", true, false)]
        public string SelectedItem
        {
            get
            {
                // Never returns null; the setter also stores null as an empty string.
                return selectedItem ?? string.Empty; 
            }
            set
            {

                ChangeProperty(ref selectedItem, value ?? string.Empty, "SelectedItem"); 
            }
        }

        [PropertyHidden]
        public bool IsSingleSelect
        {
            get
            {
                // True unless a subclass overrides GetOutputType to return something other than
                // SingleSelect.
                return GetOutputType() == OutputSelectionType.SingleSelect; 
            }
        }

        private string[] selectedItems;
        [StringList("Items")]
        [PropertyHiddenByValue("StaticDefaultItem", true, false)]
        [WritableValue]
        [PropertyClassification(5, "Default Item", new string[] { "Input Data" })]
        [PropertyHiddenByValue("IsSingleSelect", true, true)]
        public string[] SelectedItems
        {
            get { return selectedItems ?? new string[0]; }
            set
            {
                 ChangeProperty(ref selectedItems, value ?? new string[0], "SelectedItems"); 
            }
        }

        [PropertyHidden]
        public bool HideStaticListItems
        {
            get
            {
                // True as soon as Fields holds at least one entry; null or empty Fields gives
                // false.
                return Fields != null && Fields.Length > 0; 
            }
        }
        [PropertyHidden]
        public virtual bool ShowDisplayMember
        {
            get
            {

                // False for static lists. Otherwise it is false only when Type is a
                // DecisionsNativeType with both names set that resolves to a value type or string,
                // such as int. A class type, any other Type, or a resolution that throws gives
                // true.
                if (StaticListItems) return false;
                DecisionsNativeType nativeType = Type as DecisionsNativeType;
                if (nativeType != null)
                {
                    if (string.IsNullOrEmpty(nativeType.SilverlightAssemblyQualifiedName) == false
                        && string.IsNullOrEmpty(nativeType.FullName) == false)
                    {
                        try
                        {
                            Type type = nativeType.ToNativeType();
                            if ((type.IsValueType || type == typeof(string)))
                                return false;
                        }
                        catch
                        {
                            // A type that cannot be resolved is treated as having a display
                            // member.
                            return true;
                        }
                    }
                }

                return true; 
            }
        }

        private string selectedItemDataName;
        /// <summary>
        /// A null or empty data name fails validation at Fatal level with this message. The
        /// property carries no WritableValue attribute; Save and Read store it under its own key
        /// instead.
        /// </summary>
        [EmptyStringRule("You must fill in the data name.", BreakLevel.Fatal)]
        [PropertyClassification(1, "Selected Item(s) Data Name", new string[] { "Output Data" })]
        public string SelectedItemDataName
        {
            get { return selectedItemDataName; }
            set
            {
                 ChangeProperty(ref selectedItemDataName, value, "SelectedItemDataName", "InputData", "OutcomeScenarios"); 
            }
        }

        string[] paths;
        [PropertyHidden]
        public string[] Paths
        {
            get
            {
                // Reads as an empty array when unset; the setter notifies on every assignment.
                return paths ?? new string[0]; 
            }
            set
            {
                paths = value;
                OnPropertyChanged("Paths");
            }
        }
        string[] outcomePaths;
        [PropertyHidden]
        public string[] OutcomePaths
        {
            get
            {
                // Runs FillOutcomePaths before each read and then returns the field; the setter
                // ignores any value assigned.
                FillOutcomePaths();
                return outcomePaths;
            }
            set
            { }
        }
        private string[] requiredOnOutputs;
        [StringList("OutcomePaths")]
        [PropertyClassification(3, "Required Outcome Scenarios", new string[] { "Output Data" })]
        public virtual string[] RequiredOnOutputs
        {
            get { return requiredOnOutputs; }
            set
            {
                // Skips all work and notifications when ArrayUtilities.AreEqual reports the new
                // array equal to the current one.
                if (ArrayUtilities.AreEqual(requiredOnOutputs, value))
                    return;
                requiredOnOutputs = value;
                this.OnPropertyChanged("RequiredOnOutputs");
                // Takes newly required paths out of the optional list, removing one occurrence per
                // path. For example, required ["A","B"] with optional ["B","C"] leaves optional
                // ["C"]. OptionalOnOutputs is reassigned only if its count changed.
                List<string> newOptional = new List<string>(optionalOnOutputs ?? new string[0]);
                foreach (var p in requiredOnOutputs ?? new string[0])
                {
                    if (newOptional.Contains(p))
                        newOptional.Remove(p);
                }
                if ((optionalOnOutputs ?? new string[0]).Length != newOptional.Count)
                    OptionalOnOutputs = newOptional.ToArray();

                // NotUsedOnOutputs is computed from both lists, so it is notified after either
                // list changes.
                OnPropertyChanged("NotUsedOnOutputs");
                OnPropertyChanged("OutcomeScenarios");
            }
        }

        private string[] optionalOnOutputs;
        [PropertyClassification(4, "Optional Outcome Scenarios", new string[] { "Output Data" })]
        [StringList("OutcomePaths")]
        public virtual string[] OptionalOnOutputs
        {
            get { return optionalOnOutputs; }
            set
            {
                if (ArrayUtilities.AreEqual(optionalOnOutputs, value))
                    return;
                optionalOnOutputs = value;

                this.OnPropertyChanged("OptionalOnOutputs");
                this.OnPropertyChanged("UseAdditionalOutputProperties");

                // Mirrors the RequiredOnOutputs setter: paths now optional are removed from the
                // required list. For example, optional ["A"] with required ["A","B"] leaves
                // required ["B"].
                List<string> newRequired = new List<string>(requiredOnOutputs ?? new string[0]);
                foreach (var p in optionalOnOutputs ?? new string[0])
                {
                    if (newRequired.Contains(p))
                        newRequired.Remove(p);
                }
                if ((requiredOnOutputs ?? new string[0]).Length != newRequired.Count)
                    RequiredOnOutputs = newRequired.ToArray();

                OnPropertyChanged("NotUsedOnOutputs");
                OnPropertyChanged("OutcomeScenarios");
            }
        }
        [StringList("OutcomePaths")]
        [PropertyClassification(5, "Not Used Outcome Scenarios", new string[] { "Output Data" })]
        public virtual string[] NotUsedOnOutputs
        {
            get
            {
                // Lists the outcome paths found in neither the optional nor the required list; a
                // null OutcomePaths gives an empty array.
                var usedPaths = (optionalOnOutputs ?? new string[0]).Concat(requiredOnOutputs ?? new string[0]).ToArray();
                return (OutcomePaths ?? new string[0]).Where(p => !usedPaths.Contains(p)).ToArray();
            }
            set
            {
                // Assigning paths here marks them not used by removing each one from both lists.
                // For example, value ["B","C"] with required ["A","B"] and optional ["C"] leaves
                // required ["A"] and optional empty.
                List<string> newRequired = new List<string>((requiredOnOutputs ?? new string[0]));
                List<string> newOptional = new List<string>((optionalOnOutputs ?? new string[0]));
                foreach (var p in (value ?? new string[0]))
                {
                    if (newRequired.Contains(p))
                        newRequired.Remove(p);
                    if (newOptional.Contains(p))
                        newOptional.Remove(p);
                }
                if ((requiredOnOutputs ?? new string[0]).Length != newRequired.Count)
                    RequiredOnOutputs = newRequired.ToArray();
                if ((optionalOnOutputs ?? new string[0]).Length != newOptional.Count)
                    OptionalOnOutputs = newOptional.ToArray();
                OnPropertyChanged("NotUsedOnOutputs");
                OnPropertyChanged("OutcomeScenarios");
            }
        }


        private string[] validationRules;

        [PropertyHidden]
        public virtual bool SupportsValidationRules
        {
            get { return false; }
        }


        [WritableValue]
        [PropertyHiddenByValue("SupportsValidationRules", false, true)]
        [PropertyHiddenByValue("FormHasRules", false, true)]
        [PropertyClassification(8, "Run Rules On Change", new string[] { "Data" })]
        [StringList("AllRules")]
        public string[] RunCustomRulesOnValueChange
        {
            // Reads as an empty array unless a subclass returns true from SupportsValidationRules;
            // the setter stores the value either way.
            get { return SupportsValidationRules ? validationRules : new string[0]; }
            set
            {
                validationRules = value;
                OnPropertyChanged("RunCustomRulesOnValueChange");
            }
        }

        public void FillOutcomePaths()
        {

        }

        public virtual OutputSelectionType GetOutputType()
        {
            // Defaults to single selection; subclasses override this to change IsSingleSelect and
            // with it the default-item property that is tied to it.
            return OutputSelectionType.SingleSelect;
        }

    }
}
