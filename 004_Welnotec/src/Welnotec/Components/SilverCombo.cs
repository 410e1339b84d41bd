using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor.Design.Form;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Properties.Providers;
using TorveNor.Design.Validation.Rules;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Utilities.validation.Rules;

namespace Welnotec.Components
{
    /// <summary>
    /// A drop-down form component
    /// </summary>
    public class SilverCombo : ListBase<Object>
    {
        private string listInputSource;
        private string flowOutputDataName;
        private string flowId;
        private SilverComboInputData[] flowInputData = null;
        private bool keepSelected = false;

        public override void Read(TorveNor.Design.ConfigurationStorage.ReadStream stream)
        {
            // The base list settings load first; an older "DataName" entry, if present, then sets
            // SelectedItemDataName, so forms saved under that key still load their selection.
            base.Read(stream);

            if(stream.ContainsValue("DataName"))
            {
                SelectedItemDataName = stream.GetValue<string>("DataName");
            }
        }

        /// <summary>
        /// Deprecated
        /// </summary>
        [Obsolete("Please use ListBase<T>.SelectedItemDataName instead.")]
        [PropertyHidden]
        public string DataName
        {
            get
            {
                // Passes straight through to SelectedItemDataName, so both names always read and
                // write the same value.
                return SelectedItemDataName;
            }
            set
            {
                SelectedItemDataName = value;
            }
        }

        /// <summary>
        /// Specifies how to get and populate the Source Items for the List. This can be the values editable as a StaticList, a DataName pointing to InputData, or from a GOTO component (a Flow in this context). The selected option presents the associated grid in the Inputs tab to retrieve the items and their display names.
        /// </summary>
        [WritableValue]
        [PropertyClassification(2, "List Input Source", new string[] { "Input Data" })]
        [SelectStringEditor("InputTypeList", TorveNor.Design.Properties.SelectStringEditorType.Plain, startingValueSelected: true)]
        public string ListInputSource
        {
            get
            {
                return listInputSource;
            }
            set
            {
                // Also raises change notifications for StaticListItems and StaticDefaultItem,
                // because StaticListItems is derived from this value and the grid must refresh
                // both.
                this.ChangeProperty<string>(ref this.listInputSource, value, "ListInputSource", "StaticListItems", "StaticDefaultItem");
            }
        }
        /// <summary>
        /// Ignore this property.
        /// </summary>
        [PropertyHidden]
        public string[] InputTypeList
        {
            get
            {
                // Builds a new array on every read, so the set of offered choices follows
                // HideStaticListItems at that moment.
                return GetListInputSource();
            }
        }
        /// <summary>
        /// Type the name of the variable whose values are to be used for the Source Items for the List.
        /// </summary>
        [PropertyHiddenByValue("ListInputSource", "DataName", false)]
        [PropertyClassification(0, "List Items DataName", new string[] { "Input Data" })]
        [WritableValue()]
        public override string InputDataName
        {
            get
            {
                return base.InputDataName;
            }
            set
            {
                base.InputDataName = value;
            }
        }
        /// <summary>
        /// Use the Static List Items pop-up editor to define several options that your users can select from.
        /// </summary>
        [PropertyClassification(3, "List Items", new string[] { "Input Data" })]
        [PropertyHiddenByValue("ListInputSource", "Static", false)]
        [WritableValue()]
        public override string[] Items
        {
            get
            {
                return base.Items;
            }
            set
            {
                base.Items = value;
            }
        }
        /// <summary>
        /// You can type the name of a field in the objects that represent the Source Items that contains the descriptions you would like to use in the combo box (e.g. names or descriptions of the objects). If this is left blank, the entire object will be displayed.
        /// </summary>
        [PropertyHiddenByValue("ShowDisplayMember", false, true)]
        [PropertyClassification(1, "Display Field", new string[] { "Input Data" })]
        [PropertyHiddenByValue("ListInputSource", "Static", true)]
        [SelectStringEditor("Fields")]
        [WritableValue()]
        public override string DisplayField
        {
            get
            {
                return base.DisplayField;
            }
            set
            {
                base.DisplayField = value;
            }
        }
        /// <summary>
        /// You can override the name of the variable that is filled for the Source Items, if you use the option with the pop-up Form Input Editor to configure them. You can pick the name of a variable that you would prefer be filled with the list data retrieved from the Form Input Editor.
        /// </summary>
        [WritableValue()]
        [PropertyHiddenByValue("ListInputSource", "Flow", false)]
        [PropertyClassification(2, "Flow Output DataName", new string[] { "Input Data" })]
        public string FlowOutputDataName
        {
            get
            {
                return flowOutputDataName;
            }
            set
            {
                this.ChangeProperty<string>(ref this.flowOutputDataName, value, "FlowOutputDataName");
            }
        }
        /// <summary>
        /// This is the ID of the flow containing the GOTO action. It is specified at design-time and is the GOTO step from which the combo box retrieves items, using the  GOTO step's actionID and FormID to get the appropriate action from the flow to combine with any Flow Input Data you specify. The result of this execution needs to be a variable that is a list of strings or objects.
        /// </summary>
        [WritableValue()]
        [PropertyClassification(3, "Flow ID", new string[] { "Input Data" })]
        [PropertyHiddenByValue("ListInputSource", "Flow", false)]
        [EntityPickerEditor(new Type[] { typeof(TorveNor.ServiceLayer.Services.ConfigurationStorage.ElementRegistration) }, "Pick Flow", false, false, false)]
        public string FlowId
        {
            get
            {
                return flowId;
            }
            set
            {
                this.ChangeProperty<string>(ref this.flowId, value, "FlowId");
            }
        }

        /// <summary>
        /// Ignore this property.
        /// </summary>
        [PropertyHidden]
        public override bool StaticListItems
        {
            get
            {
                // Derived from ListInputSource, not stored: true only when the source equals the
                // Static name.
                return ListInputSource == ListInputTypeSource.Static.ToString();
            }
            set
            {
                // Setting false does nothing, so the current source is kept; only true switches
                // the source to Static.
                if (value)
                    ListInputSource = ListInputTypeSource.Static.ToString();
            }
        }

        private string[] GetListInputSource()
        {
            List<string> tempList = new List<string>();

            // When static items are hidden, Static is left out of the choices; otherwise the order
            // is Static, DataName, Flow.
            if (HideStaticListItems)
            {
                tempList.Add(ListInputTypeSource.DataName.ToString());
                tempList.Add(ListInputTypeSource.Flow.ToString());
            }
            else
            {
                tempList.Add(ListInputTypeSource.Static.ToString());
                tempList.Add(ListInputTypeSource.DataName.ToString());
                tempList.Add(ListInputTypeSource.Flow.ToString());
            }

            return tempList.ToArray();
        }

        /// <summary>
        /// In the Form Input Editor, you can determine what variables are going to be placed into a flow; those variables can override and appear with the proper names under this property.
        /// </summary>
        [PropertyClassification(4, "Flow Input Data", new String[] { "Input Data" })]
        [PropertyHiddenByValue("ListInputSource", "Flow", false)]
        [WritableValue]
        [ArrayTypeEditor(true, true, false, true)]
        public SilverComboInputData[] FlowInputData
        {
            get
            {
                // Reads as an empty array rather than null, while the field itself can still hold
                // null.
                return flowInputData ?? new SilverComboInputData[0];
            }
            set
            {
                flowInputData = value;
                OnPropertyChanged("FlowInputData");
            }
        }

        /// <summary>
        /// Ignore this property.
        /// </summary>
        [PropertyHidden]
        public override Boolean SupportsValidationRules
        {
            // Always true.
            get { return true; }
        }

        /// <summary>
        /// Check this box if you want to keep the selected item if it is no longer in the list, can be used when the list is copied from a grid.
        /// </summary>
        [WritableValue()]
        [PropertyClassification(10, "Allow Item Outside List", new String[] { "Common", "Behaviour" })]
        public bool KeepSelectedOnSourceChanged
        {
            get
            {
                return keepSelected;
            }
            set
            {
                this.ChangeProperty<bool>(ref this.keepSelected, value, "KeepSelectedOnSourceChanged");
            }
        }
    }
}
