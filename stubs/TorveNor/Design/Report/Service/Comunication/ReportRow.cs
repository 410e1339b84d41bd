// Stand-in for the platform framework's ReportRow: not the maker's code.
namespace TorveNor.Design.Report.Service.Comunication
{
    public partial class ReportRow
    {
    }
}
