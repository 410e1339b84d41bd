// Stand-in for the platform framework's IntersectionData: not the maker's code.
namespace TorveNor.Design.Report.Matrix
{
    public partial class IntersectionData
    {
    }
}
