// Stand-in for the platform framework's DataDimension: not the maker's code.
namespace TorveNor.Design.Report.Matrix
{
    public partial class DataDimension
    {
    }
}
