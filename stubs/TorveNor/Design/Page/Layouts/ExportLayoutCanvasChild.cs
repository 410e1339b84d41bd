// Stand-in for the platform framework's child of a printed canvas layout, at its offset: not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportLayoutCanvasChild
    {
        public ExportElement Content { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
    }
}
