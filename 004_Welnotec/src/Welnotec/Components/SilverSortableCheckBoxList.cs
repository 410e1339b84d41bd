/*
 * A list control that reads a value stored under "SelectedItemsDataName" into the inherited
 * SelectedItemDataName. A hidden obsolete property with that name forwards to the same value.
 */
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer;
using System;

namespace Welnotec.Components
{
    public class SilverSortableCheckBoxList : ListBase<object>
    {
        #region Read/Save
        public override void Read(ReadStream stream)
        {
            base.Read(stream);
            // This runs after base.Read, so a value under the plural key overwrites whatever
            // base.Read set.
            if (stream.ContainsValue("SelectedItemsDataName"))
            {
                SelectedItemDataName = stream.GetValue<string>("SelectedItemsDataName");
            }
        }
        #endregion

        #region Parameters
        /// <summary>
        /// Hidden from the designer; reads and writes go straight to the inherited
        /// SelectedItemDataName.
        /// </summary>
        [PropertyHidden]
        [Obsolete("Please use ListBase<T>.SelectedItemDataName instead.")]
        public string SelectedItemsDataName
        {
            get => SelectedItemDataName;
            set => SelectedItemDataName = value;
        }
        #endregion
    }
}
