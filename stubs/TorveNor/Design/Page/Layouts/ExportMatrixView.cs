// Stand-in for the platform framework's printed matrix view element: not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportMatrixView : ExportElement
    {
        public string FolderId { get; set; }
        public string ReportId { get; set; }
        public string ReportContextId { get; set; }
    }
}
