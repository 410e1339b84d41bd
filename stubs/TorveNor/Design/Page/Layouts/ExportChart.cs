// Stand-in for the platform framework's printed chart element: not the maker's code.
using TorveNor.Design.Report;

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportChart : ExportElement
    {
        public string ReportId { get; set; }
        public string FolderId { get; set; }
        public ChartInfo Chart { get; set; }
    }
}
