/*
 * Holds the design-time settings of a date picker form element. Both DefaultValue and the
 * alignment properties replace a sentinel value with a concrete one: DateTime.MinValue becomes
 * today's date, and the Default alignments become Center and Middle.
 */
using System;
using TorveNor.Design.Form;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Properties.Providers;
using TorveNor.ServiceLayer.PropertyEditors.FormElements;
using TorveNor.ServiceLayer.Utilities;
using TorveNor;
using TorveNor.ServiceLayer;
using TorveNor.Design.Properties.Validation.Rules;
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Welnotec.Components
{
    /// <summary>
    /// Date Picker
    /// </summary>
    public sealed class SilverDatePicker : DataContentBase<object, DateTime>
    {
        private LabelAlignment alignment;
        private LabelVerticalAlignment labelVerticalAlignment;

        [PropertyClassification(0, "Date", new String[] { "Data", })]
        [WritableValue()]
        [PropertyHiddenByValue("StaticInput", true, false)]
        public override DateTime DefaultValue
        {
            get
            {
                // An unset DateTime is MinValue, so a new picker reads as DateTime.Today, which is
                // midnight of the current day. This is worked out again on each read.
                return base.DefaultValue == DateTime.MinValue ? DateTime.Today : base.DefaultValue;
            }
            set
            {
                // Assigning MinValue stores the day of the assignment, so that date stays fixed
                // after it is saved.
                base.DefaultValue = value == DateTime.MinValue ? DateTime.Today : value;
            }
        }

        [WritableValue()]
        [PropertyClassification(0, "Alignment", new String[] { "Common" })]
        public LabelAlignment LabelAlignment
        {
            get
            {
                    // The field keeps the raw value, so Default is stored as Default but reads
                    // back as Center.
                    if (alignment == LabelAlignment.Default) return LabelAlignment.Center; else return alignment;
            }
            set
            {
                alignment = value;
                this.OnPropertyChanged("LabelAlignment");
            }
        }

        [WritableValue()]
        [PropertyClassification(1, " Vertical Alignment", new String[] { "Common" })]
        public LabelVerticalAlignment LabelVerticalAlignment
        {
            get
            {
                    // As with horizontal alignment, Default is stored as given but reads back as
                    // Middle.
                    if (labelVerticalAlignment == LabelVerticalAlignment.Default) return LabelVerticalAlignment.Middle; else return labelVerticalAlignment;
            }
            set
            {
                labelVerticalAlignment = value;
                this.OnPropertyChanged("LabelVerticalAlignment");
            }
        }
    }
}
