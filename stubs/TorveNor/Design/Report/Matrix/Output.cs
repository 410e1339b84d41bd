// Stand-in for the platform's matrix (pivot) output of a report: not the maker's code.
namespace TorveNor.Design.Report.Matrix
{
    public partial class Output
    {
        public DataDimension[] Columns { get; set; } = new DataDimension[0];
        public DataDimension[] Rows { get; set; } = new DataDimension[0];
        public IntersectionData[] IntersectionData { get; set; } = new IntersectionData[0];
        public bool ShowIntersectionData { get; set; }
    }
}
