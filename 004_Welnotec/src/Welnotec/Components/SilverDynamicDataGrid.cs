/*
 * Holds the designer settings for a data grid component: the input type and data name, columns,
 * grid mode, output outcome scenarios, preview and row-action options, and row-link options. The
 * required, optional and not-used outcome lists divide OutcomePaths between them: setting one list
 * strips its entries from the other, and the not-used list is computed as the paths found in
 * neither. GridMode drives the computed flags ShowRowActionsProperty, ShowPreviewProperty,
 * ShowActionsProperty and ShowEntityIDFieldProperty, which gate the getters of the matching
 * options, so a stored true can read back as false. Read and Save handle the two outcome lists and
 * Type under matching keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor;
using TorveNor.Data.ORMapper;
using TorveNor.Design.Flow.CoreSteps;
using Welnotec.Controls.ReportDesigner;
using TorveNor.Design.Report;
using TorveNor.Utilities;
using TorveNor.Design.Properties;
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Data.ORMapper.Expressions;
using TorveNor.Design.Flow.Mapping.InputImpl;
using TorveNor.Design.Flow;

namespace Welnotec.Components {
    public class SilverDynamicDataGrid : ContentBase<object>
    { 
        private string[] paths;
        [PropertyHidden]
        public string[] Paths
        {
            get
            {
                // Null is turned into an empty array, so callers can enumerate without a null
                // check.
                return this.paths == null ? new string[0] : this.paths;
            }
            set
            {
                this.paths = value;
                OnPropertyChanged("Paths");
            }
        }

        public void FillOutcomePaths()
        {
           
        }

        string[] outcomePaths;
        [PropertyHidden]
        public string[] OutcomePaths
        {
            get
            {
                FillOutcomePaths();
                return outcomePaths;
            }
            set
            {
            }
        }

        private string[] requiredOnOutputs;
        [PropertyClassification(3, "Required Outcome Scenarios", new string[] { "Output Data" })]
        [PropertyHiddenByValue("GridMode", GridMode.InfoOnly, true)]
        [StringList("OutcomePaths")]
        public string[] RequiredOnOutputs
        {
            get
            {
                return this.requiredOnOutputs;
            }
            set
            {
                // The early return on equal arrays also ends the chain with OptionalOnOutputs,
                // whose setter can call back into this one.
                if (ArrayUtilities.AreEqual<string>(this.requiredOnOutputs, value))
                    return;
                this.requiredOnOutputs = value;
                this.OnPropertyChanged("RequiredOnOutputs");
                // Removes from the optional list each scenario that is now required. Example:
                // optional {A,B} and new required {B,C} leave optional {A}. List.Remove drops only
                // the first match, so a duplicate in the optional list leaves one copy behind.
                List<string> remainingOptional = new List<string>(this.optionalOnOutputs ?? new string[0]);
                foreach (string key in this.requiredOnOutputs ?? new string[0])
                {
                    if (remainingOptional.Contains(key))
                        remainingOptional.Remove(key);
                }
                // The count comparison writes back only if something was removed. The write goes
                // through the OptionalOnOutputs setter, which checks the new required list, finds
                // no overlap and stops.
                if (!(this.optionalOnOutputs ?? new string[0]).Count<string>().Equals(remainingOptional.Count))
                    this.OptionalOnOutputs = remainingOptional.ToArray();
                // NotUsedOnOutputs and OutcomeScenarios depend on both lists, so both are
                // announced after every real change.
                this.OnPropertyChanged("NotUsedOnOutputs");
                this.OnPropertyChanged("OutcomeScenarios");
            }
        }

        private string[] optionalOnOutputs;
        [PropertyClassification(4, "Optional Outcome Scenarios", new string[] { "Output Data" })]
        [PropertyHiddenByValue("GridMode", GridMode.InfoOnly, true)]
        [StringList("OutcomePaths")]
        public string[] OptionalOnOutputs
        {
            get
            {
                return this.optionalOnOutputs;
            }
            set
            {
                if (ArrayUtilities.AreEqual<string>(this.optionalOnOutputs, value))
                    return;
                this.optionalOnOutputs = value;
                this.OnPropertyChanged("OptionalOnOutputs");
                this.OnPropertyChanged("UseAdditionalOutputProperties");
                // Mirrors the required setter: required entries that are now optional are removed,
                // and RequiredOnOutputs is reassigned only when the count shrank. Example:
                // required {A,B} and new optional {B} give required {A}.
                List<string> remainingRequired = new List<string>(this.requiredOnOutputs ?? new string[0]);
                foreach (string key in this.optionalOnOutputs ?? new string[0])
                {
                    if (remainingRequired.Contains(key))
                        remainingRequired.Remove(key);
                }
                if (!(this.requiredOnOutputs ?? new string[0]).Count<string>().Equals(remainingRequired.Count))
                    this.RequiredOnOutputs = remainingRequired.ToArray();
                this.OnPropertyChanged("NotUsedOnOutputs");
                this.OnPropertyChanged("OutcomeScenarios");
            }
        }

        [PropertyHiddenByValue("GridMode", GridMode.InfoOnly, true)]
        [PropertyClassification(5, "Not Used Outcome Scenarios", new string[] { "Output Data" })]
        [StringList("OutcomePaths")]
        public string[] NotUsedOnOutputs
        {
            get
            {
                // Nothing is stored for this property. Each read rebuilds it from the other two
                // lists.
                var usedPaths = (optionalOnOutputs ?? new string[0]).Concat(requiredOnOutputs ?? new string[0]).ToArray();
                // Keeps the OutcomePaths entries that appear in neither list. A null OutcomePaths
                // gives an empty result.
                return (OutcomePaths ?? new string[0]).Where(p => !usedPaths.Contains(p)).ToArray();
            }
            set
            {
                // Marks the given scenarios unused by taking them out of working copies of both
                // lists, and leaves any path that is not listed where it was. Example: required
                // {A,B}, optional {C} and value {B,C} give required {A} and an empty optional
                // list.
                var required = new List<string>(requiredOnOutputs ?? new string[0]);
                var optional = new List<string>(optionalOnOutputs ?? new string[0]);

                foreach (var val in value ?? new string[0])
                {
                    if (required.Contains(val))
                        required.Remove(val);
                    if (optional.Contains(val))
                        optional.Remove(val);
                }               

                // Assigns only the lists that shrank. Each assignment runs that list's setter,
                // which checks it against the other list; here they no longer overlap, so no
                // further change follows.
                if (!((requiredOnOutputs ?? new string[0]).Count().Equals(required.Count)))
                    RequiredOnOutputs = required.ToArray();
                if (!((optionalOnOutputs ?? new string[0]).Count().Equals(optional.Count)))
                    OptionalOnOutputs = optional.ToArray();

                this.OnPropertyChanged("NotUsedOnOutputs");
                this.OnPropertyChanged("OutcomeScenarios");
            }
        }

        GridColumn[] columns;
        [PropertyClassification(0, "Columns", new string[] { "Column Information" })]
        [WritableValue]
        [GridColumnEditor("Fields", "FieldTypes")]
        [PropertyHiddenByValue("Type", null, true)]
        public GridColumn[] Columns
        {
            get
            {
                return this.columns;
            }
            set
            {
                this.columns = value;
                OnPropertyChanged("Columns");
            }
        }

        private TextAlignment rowTextAlignment;
        [PropertyClassification(1, "Row Text Alignment", new string[] { "Common" })]
        [WritableValue]
        public TextAlignment RowTextAlignment
        {
            get
            {
                return this.rowTextAlignment;
            }
            set
            {
                this.ChangeProperty<TextAlignment>(ref rowTextAlignment, value, "TextAlignment");
            }
        }

        private DecisionsType type;
        [PropertyEditor("Welnotec.Editors.DecisionsTypePickerEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [TorveNor.Utilities.validation.Rules.NullRule]
        [PropertyClassification(0, "Type", new string[] { "Input Data" })]
        public DecisionsType Type
        {
            get
            {
                return type;
            }
            set
            {
                // Returns early only when the stored type is non-null and equal to the new one.
                // While no type is stored, every assignment goes through, including null.
                if (this.type != null && type.Equals(value))
                    return;
                this.type = value;
                // Whenever the type changes, EntityIDField is cleared through its setter, so its
                // own change notification is raised before Type's.
                EntityIDField = null;
                OnPropertyChanged("Type");

                // InputData and OutcomeScenarios are announced too, as properties that follow from
                // Type.
                OnPropertyChanged("InputData");
                OnPropertyChanged("OutcomeScenarios");
            }
        }

        string inputDataName;
        [WritableValue]
        [PropertyClassification(1, "Data Name", new string[] { "Input Data" })]
        public string InputDataName
        {
            get
            {
                return inputDataName;
            }
            set
            {
                // The names after the property's own name are extra properties to announce, here
                // InputData.
                ChangeProperty(ref inputDataName, value, "InputDataName", "InputData");
            }
        }

        
        /// <summary>
        /// InfoOnly is the starting mode, and PropertyHiddenByValue on the outcome lists and
        /// DataName is keyed to this value.
        /// </summary>
        private GridMode gridMode = GridMode.InfoOnly;
        [TorveNor.Utilities.validation.Rules.NullRule]
        [PropertyClassification(0, "Grid Mode", new string[] { "Output Data" })]
        [WritableValue]
        public GridMode GridMode
        {
            get { return gridMode; }
            set
            {
                // Every computed visibility flag reads GridMode, so all of them are announced
                // together with OutcomeScenarios.
                ChangeProperty(ref gridMode, value,
                    "GridMode", "OutcomeScenarios", "ShowPreviewProperty",
                    "ShowActionsProperty", "ShowEntityIDFieldProperty", "ShowRowActionsProperty");
            }
        }

        string dataName;
        [PropertyHiddenByValue("GridMode", GridMode.InfoOnly, true)]
        [WritableValue]
        [PropertyClassification(1, "Data Name", new string[] { "Output Data" })]
        public string DataName
        {
            get { return this.dataName; }
            set
            {
                ChangeProperty(ref this.dataName, value, "DataName", "OutcomeScenarios");
            }
        }

        bool showRowActions = false;
        [WritableValue]
        [PropertyHiddenByValue("ShowRowActionsProperty", false, true)]
        [PropertyClassification(5, "Show Row Actions", new string[] { "Preview & Actions" })]
        public bool ShowRowActions
        {
            get
            {
                // The stored flag comes back only while the grid mode allows row actions.
                // Otherwise false is read, but the stored value is kept and reappears when the
                // mode allows it again.
                return ShowRowActionsProperty ? this.showRowActions : false;
            }
            set
            {
                // ShowEntityIDFieldProperty reads ShowRowActions, so it is announced with it.
                ChangeProperty(ref this.showRowActions, value, "ShowRowActions", "ShowEntityIDFieldProperty");
            }
        }

        bool showPreview = false;
        [PropertyHiddenByValue("ShowPreviewProperty", false, true)]
        [WritableValue]
        [PropertyClassification(10, "Show Preview", new string[] { "Preview & Actions" })]
        public bool ShowPreview
        {
            get
            {
                // Gated like ShowRowActions, but by the narrower preview check: a stored true
                // reads false in MultipleSelect or any mode other than InfoOnly and SingleSelect.
                return ShowPreviewProperty ? this.showPreview : false;
            }
            set
            {
                // ShowActionsProperty and ShowEntityIDFieldProperty both read ShowPreview, so both
                // are announced.
                ChangeProperty(ref this.showPreview, value, "ShowPreview", "ShowActionsProperty", "ShowEntityIDFieldProperty");
            }
        }

        PreviewDisplayMode previewMode = PreviewDisplayMode.Outside;
        [PropertyHiddenByValue("ShowPreviewProperty", false, true)]
        [WritableValue]
        [PropertyHiddenByValue("ShowPreview", false, true)]
        [PropertyClassification(20, "Preview Display Mode", new string[] { "Preview & Actions" })]
        public PreviewDisplayMode PreviewMode
        {
            get
            {
                // Reads None whenever ShowPreview reads false, even though Outside or another mode
                // stays stored. Example: with GridMode MultipleSelect, a stored Outside reads
                // None.
                return !ShowPreview ? PreviewDisplayMode.None : this.previewMode;
            }
            set
            {
                // Announces both flags that compare PreviewMode with None.
                ChangeProperty(ref this.previewMode, value, "PreviewMode", "ShowActionsProperty", "ShowEntityIDFieldProperty");
            }
        }

        string entityIDField;
        [PropertyClassification(30, "Entity ID Field", new string[] { "Preview & Actions" })]
        [PropertyHiddenByValue("ShowEntityIDFieldProperty", true, false)]
        [TorveNor.Design.Properties.SelectStringEditor("Fields", TorveNor.Design.Properties.SelectStringEditorType.ComboBox, true)]
        [WritableValue]
        public string EntityIDField
        {
            get { return this.entityIDField; }
            set { ChangeProperty(ref this.entityIDField, value, "EntityIDField"); }
        }

        bool showActions;
        [PropertyClassification(40, "Show Actions in Preview", new string[] { "Preview & Actions" })]
        [PropertyHiddenByValue("ShowActionsProperty", false, true)]
        [WritableValue]
        public bool ShowActions
        {
            get
            {
                // Reads false unless the mode allows preview, preview is on and PreviewMode is not
                // None, whatever value is stored.
                return ShowActionsProperty ? this.showActions : false;
            }
            set
            {
                ChangeProperty(ref this.showActions, value, "ShowActions");
            }
        }

        bool showRowLink;
        [PropertyClassification(10, "Show Row Link", new string[] { "Row Link" })]
        [WritableValue]
        public bool ShowRowLink
        {
            get { return showRowLink; }
            set
            {
                this.ChangeProperty(ref this.showRowLink, value, "ShowRowLink");
            }
        }

        private RowLinkType rowLink;
        [WritableValue]
        [PropertyClassification(20, "Row Link Type", new string[] { "Row Link" })]
        [PropertyHiddenByValue("ShowRowLink", false, true)]
        public RowLinkType RowLink
        {
            get { return this.rowLink; }
            set
            {
                ChangeProperty(ref this.rowLink, value, "RowLink");
            }
        }

        string linkText;
        [PropertyClassification(30, "Link Text", new string[] { "Row Link" })]
        [WritableValue]
        [RowLinkTextEditor("Fields", false)]
        [PropertyHiddenByValue("RowLink", RowLinkType.AddColumn, false)]
        public string LinkText
        {
            get { return this.linkText; }
            set
            {
                ChangeProperty(ref this.linkText, value, "LinkText");
            }
        }

        string linkUrl;
        [WritableValue]
        [PropertyHiddenByValue("ShowRowLink", false, true)]
        [RowLinkTextEditor("Fields", false)]
        [PropertyClassification(40, "Link URL", new string[] { "Row Link" })]
        public string LinkUrl
        {
            get { return this.linkUrl; }
            set
            {
                ChangeProperty(ref this.linkUrl, value, "LinkUrl");
            }
        }

        string addButtonName;
        [WritableValue]
        [PropertyHidden]
        public string AddButtonName
        {
            get { return this.addButtonName; }
            set
            {
                ChangeProperty(ref this.addButtonName, value, "AddButtonName");
            }
        }

        private string removeButtonName;
        [WritableValue]
        [PropertyHidden]
        public string RemoveButtonName
        {
            get { return this.removeButtonName; }
            set
            {
                ChangeProperty(ref this.removeButtonName, value, "RemoveButtonName");
            }
        }

        /// <summary>
        /// Invoked on each read of Fields before the stored array is returned. The null check skips
        /// it when no handler is attached.
        /// </summary>
        private event Action BeforeGetFields;
        [PropertyHidden]
        [WritableValue]
        public string[] Fields
        {
            get
            {
                if (BeforeGetFields != null)
                    BeforeGetFields();
                
                return this.fields;
            }
            set
            {
                this.fields = value;
                OnPropertyChanged("Fields");
            }
        }

        private string[] fields;
        private string[] fieldTypes;
        [PropertyHidden]
        [WritableValue]
        public string[] FieldTypes
        {
            get
            {

                return this.fieldTypes;
            }
            set
            {
                this.fieldTypes = value;
                OnPropertyChanged("FieldTypes");
            }
        }

        [PropertyHidden]
        public bool ShowRowActionsProperty
        {
            // True for InfoOnly, SingleSelect and MultipleSelect. Any other GridMode value turns
            // row actions off.
            get { return GridMode == GridMode.InfoOnly || GridMode == GridMode.SingleSelect || GridMode == Welnotec.Components.GridMode.MultipleSelect; }
        }

        [PropertyHidden]
        public bool ShowPreviewProperty
        {
            // Preview is allowed only in InfoOnly and SingleSelect, a subset of the row-action
            // modes.
            get { return GridMode == GridMode.InfoOnly || GridMode == GridMode.SingleSelect; }
        }

        [PropertyHidden]
        public bool ShowEntityIDFieldProperty
        {
            get 
            {
                // True when row actions are on, or when preview is on with a display mode other
                // than None. Example: SingleSelect with ShowRowActions false, ShowPreview true and
                // PreviewMode Outside gives true; MultipleSelect with the same stored values gives
                // false.
                return (ShowRowActionsProperty && ShowRowActions) 
                    || (ShowPreviewProperty && ShowPreview && !(PreviewMode == PreviewDisplayMode.None));
            }
        }


        /// <summary>
        /// Loads the outcome lists and Type after the base data, assigning the fields directly.
        /// This way the cross-list pruning, the EntityIDField reset and the change notifications in
        /// the setters do not run during loading.
        /// </summary>
        public override void Read(ReadStream stream)
        {
            base.Read(stream);
            this.requiredOnOutputs = stream.GetValue<string[]>("RequiredOnOutputs");
            this.optionalOnOutputs = stream.GetValue<string[]>("OptionalOnOutputs");
            this.type = stream.GetValue<DecisionsType>("Type");
        }

        /// <summary>
        /// Writes the same three keys that Read loads. Type goes through its getter, which returns
        /// the field as stored.
        /// </summary>
        public override void Save(WriteStream stream)
        {
            base.Save(stream);
            stream.Add("RequiredOnOutputs", this.requiredOnOutputs);
            stream.Add("OptionalOnOutputs", this.optionalOnOutputs);
            stream.Add("Type", this.Type);
        }

        [PropertyHidden]
        public bool ShowActionsProperty
        {
            get
            {
                // The preview condition also used inside ShowEntityIDFieldProperty: the mode
                // allows preview, preview is on, and the display mode is not None.
                return ShowPreviewProperty && ShowPreview && !(PreviewMode == PreviewDisplayMode.None);
            }
        }
    }
}
