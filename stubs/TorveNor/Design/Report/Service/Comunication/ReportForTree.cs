// Stand-in for the platform framework's ReportForTree: not the maker's code.
namespace TorveNor.Design.Report.Service.Comunication
{
    public partial class ReportForTree
    {
    }
}
