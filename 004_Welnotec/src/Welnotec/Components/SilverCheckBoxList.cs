using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer;
using System;

namespace Welnotec.Components
{
    /// <summary>
    /// List input with checkboxes for silverlight UI
    /// </summary>
    public class SilverCheckBoxList : ListBase<object>
    {
        #region Read/Save
        /// <summary>
        /// Reads the base state first, then lets a value under the plural key
        /// "SelectedItemsDataName" overwrite the inherited SelectedItemDataName.
        /// </summary>
        public override void Read(ReadStream stream)
        {
            base.Read(stream);
            if (stream.ContainsValue("SelectedItemsDataName"))
            {
                this.SelectedItemDataName = stream.GetValue<string>("SelectedItemsDataName");
            }
        }
        #endregion

        #region Parameters
        /// <summary>
        /// Hidden from the designer; reads and writes go straight to the inherited
        /// SelectedItemDataName, so both names share one value.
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
