// Stand-in for the platform's row or column dimension of a report matrix: not the maker's code.
using System.Collections.Generic;
namespace TorveNor.Design.Report.Matrix
{
    public partial class DataDimension
    {
        public string DimensionId { get; set; }
        public string Name { get; set; }
        public DataDimensionType DimensionType { get; set; }
        public string CellValueFormat { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public DataDimension Parent { get; set; }
        public List<DataDimension> Children { get; set; } = new List<DataDimension>();
        public bool IsDataSelectionDimension { get; set; }
    }
}
