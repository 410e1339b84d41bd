/*
 * Holds the design-time settings of a form element whose value is a CSV file: whether the first
 * row is a header, whether the element is for information only, how many columns are expected, and
 * a default FileData. Each setter stores into its backing field and then raises a change
 * notification named by a string, so bound property editors refresh. The DefaultValue override
 * only forwards to the base class and adds its own editor attributes.
 */
using System;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Properties.Providers;
using Decisions.Silverlight.UI.Utilities;
using TorveNor.ServiceLayer.PropertyEditors.FormElements;
using TorveNor.Utilities.Cache;
using TorveNor;
using TorveNor.ServiceLayer;
using TorveNor.Security;
using TorveNor.Design.Properties.Validation.Rules;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Data.DataTypes;

namespace Welnotec.Components
{
    /// <summary>
    /// Stores a CSV file
    /// </summary>
    public sealed class SilverCSVEditor : DataContentBase<Object, FileData>
    {
        private bool showHeaders;
        private int expectedColumns;
        private bool readOnly;

        /// <summary>
        /// The string passed to OnPropertyChanged must match the property name exactly, or
        /// listeners keyed on that name get no refresh.
        /// </summary>
        [PropertyClassification(0, "First Row is Header", new String[] { "Header" })]
        [WritableValue()]
        public bool ShowHeaders
        {
            get { return showHeaders; }
            set
            {
                showHeaders = value;
                OnPropertyChanged("ShowHeaders");
            }
        }

        [PropertyClassification(10, "Info Only", new string[] { "Data" })]
        [WritableValue()]
        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                OnPropertyChanged("ReadOnly");
            }
        }

        /// <summary>
        /// Stored as a plain int with no range check, so zero or negative counts are kept as given.
        /// </summary>
        [PropertyClassification(0, "Columns Expected", new string[] { "Validation" })]
        [WritableValue()]
        public int ColumnsExpected
        {
            get
            {
                return expectedColumns;
            }
            set
            {
                expectedColumns = value;
                OnPropertyChanged("ColumnsExpected");
            }
        }

        /// <summary>
        /// This property is shown or hidden according to how the StaticInput property compares with
        /// false.
        /// </summary>
        [PropertyClassification(2, "CSV File", new String[] { "Data" })]
        [PropertyHiddenByValueComparable("StaticInput", false, ComparisonType.Equal)]
        [WritableValue()]
        public override FileData DefaultValue
        {
            get
            {
                return base.DefaultValue;
            }
            set
            {
                base.DefaultValue = value;
            }
        }
    }
}
