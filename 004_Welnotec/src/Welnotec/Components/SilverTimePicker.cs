/*
 * Describes a time input whose value is the base DefaultValue, a TimeSpan. Time is the alias shown
 * in the grid and raises no notification of its own. DefaultValue is hidden from the grid but
 * still marked writable.
 */
using System;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Components
{
    public class SilverTimePicker : DataContentBase<object, TimeSpan>
    {
        [PropertyClassification(0, "Time", new string[] { "Data" })]
        [PropertyHiddenByValue("StaticInput", true, false)]
        public TimeSpan Time
        {
            get
            {
                return this.DefaultValue;
            }
            set
            {
                this.DefaultValue = value;
            }
        }
        [PropertyHidden]
        [WritableValue]
        public override TimeSpan DefaultValue
        {
            get { return base.DefaultValue; }
            set { base.DefaultValue = value; }
        }
    }
}
