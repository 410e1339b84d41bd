// Stand-in for the platform's display entry of a matrix cell: not the maker's code.
namespace TorveNor.Design.Report.Matrix
{
    public partial class IntersectionDisplayData
    {
        public string Label { get; set; }
        public string Value { get; set; }
    }
}
