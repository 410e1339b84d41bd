// Stand-in for the platform framework's AbstractDimension: not the maker's code.
namespace TorveNor.Design.Report.Matrix
{
    public partial class AbstractDimension
    {
    }
}
