// Stand-in for the platform's dimension kind available for a type: not the maker's code.
namespace TorveNor.Design.Report.Matrix
{
    public partial class AbstractDimension
    {
        public string DimensionTypeName { get; set; }
    }
}
