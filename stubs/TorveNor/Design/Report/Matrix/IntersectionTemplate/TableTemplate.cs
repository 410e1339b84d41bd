// Stand-in for the platform framework's TableTemplate: not the maker's code.
namespace TorveNor.Design.Report.Matrix.IntersectionTemplate
{
    public partial class TableTemplate
    {
    }
}
