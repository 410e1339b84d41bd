// Stand-in for the platform framework's column of a printed grid layout: not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportLayoutGridColumn
    {
        public ExportDimension RequestedWidth { get; set; }
    }
}
