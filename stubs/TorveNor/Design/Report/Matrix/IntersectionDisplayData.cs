// Stand-in for the platform framework's IntersectionDisplayData: not the maker's code.
namespace TorveNor.Design.Report.Matrix
{
    public partial class IntersectionDisplayData
    {
    }
}
