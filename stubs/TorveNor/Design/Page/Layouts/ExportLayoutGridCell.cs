// Stand-in for the platform framework's cell of a printed grid layout: not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportLayoutGridCell
    {
        public int ColumnSpan { get; set; }
        public int RowSpan { get; set; }
        public ExportElement Content { get; set; }
    }
}
