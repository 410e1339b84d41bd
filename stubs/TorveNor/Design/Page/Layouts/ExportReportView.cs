// Stand-in for the platform framework's ExportReportView: not the maker's code.
namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportReportView
    {
    }
}
