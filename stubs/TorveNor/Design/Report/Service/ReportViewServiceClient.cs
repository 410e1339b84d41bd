// Stand-in for the platform framework's ReportViewServiceClient: not the maker's code.
namespace TorveNor.Design.Report.Service
{
    public partial class ReportViewServiceClient
    {
    }
}
