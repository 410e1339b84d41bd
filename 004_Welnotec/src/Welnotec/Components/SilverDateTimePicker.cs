/*
 * Describes a date-time picker form component whose designer-editable settings are a default date
 * and the label's horizontal and vertical alignment. Unset values fall back when read: a minimum
 * date becomes the current time, and Default alignments become Center and Middle. The alignment
 * setters raise a change notification named after their property.
 */
using System;
using TorveNor.Data.ORMapper;
using TorveNor.Design.Flow.CoreSteps;
using TorveNor;
using TorveNor.Design.Properties;
using TorveNor.Design.Flow;
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties.Attributes;

namespace Welnotec.Components
{
    public class SilverDateTimePicker : DataContentBase<object , DateTime>
    {

        [WritableValue]
        [DateTimeEditor]
        [PropertyClassification(0, "DateTime", new string[] { "Data" })]
        [TorveNor.Design.Properties.PropertyHiddenByValue("StaticInput", true, false)]
        public override DateTime DefaultValue
        {
            get
            {
                // DateTime.MinValue marks an unset default, so each read of an unset value returns
                // the current moment, and two reads can differ.
                return base.DefaultValue == DateTime.MinValue ? DateTime.Now : base.DefaultValue;
            }
            set
            {
                // Assigning MinValue stores the time of assignment, so MinValue itself can never
                // be kept as the default.
                base.DefaultValue = value == DateTime.MinValue ? DateTime.Now : value;
            }
        }

        private LabelAlignment alignment;
        [WritableValue]
        [PropertyClassification(0, "Alignment", new string[] { "Common" })]
        public LabelAlignment LabelAlignment
        {
            get
            {
                // Only the read is mapped, so the field keeps Default and a later set of Center is
                // still a different stored value.
                return this.alignment == LabelAlignment.Default ? LabelAlignment.Center : this.alignment;
            }
            set
            {
                this.alignment = value;
                this.OnPropertyChanged("LabelAlignment");
            }
        }

        private LabelVerticalAlignment labelVerticalAlignment;
        [WritableValue]
        [PropertyClassification(1, " Vertical Alignment", new string[] { "Common" })]
        public LabelVerticalAlignment LabelVerticalAlignment
        {
            get
            {
                // Default is read as Middle, the vertical counterpart of the Center fallback
                // above.
                return this.labelVerticalAlignment == LabelVerticalAlignment.Default ? LabelVerticalAlignment.Middle : this.labelVerticalAlignment;
            }
            set
            {
                this.labelVerticalAlignment = value;
                this.OnPropertyChanged("LabelVerticalAlignment");
            }
        }
    }
}
