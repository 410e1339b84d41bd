// Stand-in for the platform's report view description: not the maker's code.
namespace TorveNor.Design.Report.Service.Comunication
{
    public partial class ReportViewInfo
    {
        public string ReportId { get; set; }
        public string DefaultTextViewGroupName { get; set; }
    }
}
