/*
 * Base class for list-style data components, built on DataContentBase. It adds persisted designer
 * settings: flags for static list items and a static default item, the items themselves, and names
 * for the list data and the selected items. The inherited StaticInput and DataName are declared
 * again here only to change their designer attributes, and their values stay in the base. Of the
 * setters here, StaticListItems, StaticDefaultItem and SelectedItemsDataName raise a change
 * notification on every assignment, while Items raises none.
 */
using System.Collections.Generic;
using TorveNor;
using TorveNor.Data.OutputAttributes;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;

namespace Welnotec.Components
{
    [Writable]
    public abstract class ListDataContentBase<CT, DT>  : DataContentBase<CT, DT>
    {
        private bool staticListItems;
        private bool staticDefaultItem;

        /// <summary>
        /// Declared again only to hide it from the property grid; reads and writes pass straight to
        /// the base.
        /// </summary>
        [PropertyHidden]
        public override bool StaticInput
        {
            get => base.StaticInput;
            set => base.StaticInput = value;
        }        
        
        [WritableValue]
        [PropertyClassification(5, "Static List Items", new[] { "Data" })]
        public bool StaticListItems
        {
            get { return staticListItems; }
            set
            {
                staticListItems = value;
                OnPropertyChanged("StaticListItems");
            }
        }

        [PropertyClassification(7, "Static Default Item", new[] { "Data" })]
        [WritableValue]
        public virtual bool StaticDefaultItem
        {
            get { return staticDefaultItem; }
            set
            {
                staticDefaultItem = value;
                OnPropertyChanged("StaticDefaultItem");
            }
        }

        DT items;
        [WritableValue]
        public virtual DT Items
        {
            get { return items; }
            set { items = value; }
        }

        /// <summary>
        /// Declared without override, so it hides the base DataName instead of replacing it. It
        /// forwards to base, so both names share one value, and its visibility is keyed to
        /// StaticListItems.
        /// </summary>
        [PropertyClassification(6, "List Items Data Name", new[] { "Data" })]
        [PropertyHiddenByValue("StaticListItems", true, true)]
        [WritableValue]
        public string DataName
        {
            get => base.DataName;
            set => base.DataName = value;
        }

        string selectedItemsDataName;

        [WritableValue]
        [PropertyClassification(9, "Selected Items Data Name", new[] { "Data" })]
        public string SelectedItemsDataName
        {
            get { return selectedItemsDataName; }
            set
            {
                selectedItemsDataName = value;
                OnPropertyChanged("SelectedItemsDataName");
            }
        }
        
    }

    public abstract class ListSingleOutputDataContentBase<CT, DT> : ListDataContentBase<CT, DT>
    {

    }
}
