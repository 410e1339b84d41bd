/*
 * Configures a radio-button list whose selection is identified by a data name and which carries a
 * border flag. Read restores the base state first, then copies an optional stored "DataName" value
 * into SelectedItemDataName, so configurations that only have that key still load their selection.
 */
using System;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Components
{
    public sealed class SilverRadioButtonList : ListBase<object>
    {
        /// <summary>
        /// Starts as true until an edited or stored value replaces it.
        /// </summary>
        private bool isBorderNeeded = true;

        public override void Read(TorveNor.Design.ConfigurationStorage.ReadStream stream)
        {
            base.Read(stream);
            // The copy happens only when the key exists, so a configuration without it keeps
            // whatever base.Read set.
            if (stream.ContainsValue("DataName"))
            {
                this.SelectedItemDataName = stream.GetValue<string>("DataName");
            }
        }

        [PropertyHidden]
        [Obsolete("Please use ListBase<T>.SelectedItemDataName instead.")]
        public string DataName
        {
            get { return this.SelectedItemDataName; }
            set { this.SelectedItemDataName = value; }
        }

        [WritableValue]
        [TorveNor.Design.Properties.PropertyClassification(1, "Border", new string[] { "Common" })]
        public bool IsBorderNeeded
        {
            get { return this.isBorderNeeded; }
            set
            {
                this.isBorderNeeded = value;
                this.OnPropertyChanged("IsBorderNeeded");
            }
        }
    }
}
