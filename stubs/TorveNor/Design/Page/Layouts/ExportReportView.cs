// Stand-in for the platform framework's printed report view element: not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportReportView : ExportElement
    {
        public string FolderId { get; set; }
        public string ReportId { get; set; }
        public string ReportContextId { get; set; }
        public ExportReportViewType OutputType { get; set; }
    }
}
