/*
 * A date data control that treats DateTime.MinValue as unset and substitutes the current local
 * time, both when the value is read and when it is written.
 */
using System;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using Decisions.Silverlight.UI.Forms;

namespace Welnotec.Components
{
    [Writable]
    public sealed class SilverCalendar : DataContentBase<object, DateTime>
    {
        [WritableValue]
        [PropertyClassification(0, "Date", new string[] { "Data" })]
        [PropertyHiddenByValue("StaticInput", true, false)]
        public override DateTime DefaultValue
        {
            get => base.DefaultValue == DateTime.MinValue ? DateTime.Now : base.DefaultValue;
            // A MinValue write stores the time of assignment, while an unset base value reads as a
            // new DateTime.Now on every get.
            set => base.DefaultValue = value == DateTime.MinValue ? DateTime.Now : value;
        }
    }

}
