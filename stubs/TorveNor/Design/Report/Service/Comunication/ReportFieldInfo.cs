// Stand-in for the platform framework's ReportFieldInfo: not the maker's code.
namespace TorveNor.Design.Report.Service.Comunication
{
    public partial class ReportFieldInfo
    {
    }
}
