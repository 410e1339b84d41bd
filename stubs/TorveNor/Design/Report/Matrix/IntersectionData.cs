// Stand-in for the platform's cell of a report matrix: the value computed where a row and a column meet: not the maker's code.
namespace TorveNor.Design.Report.Matrix
{
    public partial class IntersectionData
    {
        public DataDimension Row { get; set; }
        public DataDimension Column { get; set; }
        public int DataRowCount { get; set; }
        public IntersectionDisplayData[] DisplayData { get; set; }
        private decimal? computedValue;
        
        /// <summary>The computed number (held as a decimal).</summary>
        public dynamic ComputedValue
        {
            get { return computedValue; }
            set { computedValue = value == null ? (decimal?)null : System.Convert.ToDecimal(value); }
        }
    }
}
