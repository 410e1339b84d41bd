// Stand-in for the platform framework's printed canvas layout: not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportLayoutCanvas : ExportElement
    {
        public ExportLayoutCanvasChild[] Children { get; set; }
    }
}
