// Stand-in for the platform framework's printed grid layout: not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportLayoutGrid : ExportElement
    {
        public ExportLayoutGridRow[] Rows { get; set; }
        public ExportLayoutGridColumn[] Columns { get; set; }
    }
}
