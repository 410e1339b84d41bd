// Stand-in for the platform framework's row of a printed grid layout: not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportLayoutGridRow
    {
        public ExportDimension RequestedHeight { get; set; }
        public ExportLayoutGridCell[] Cells { get; set; }
    }
}
