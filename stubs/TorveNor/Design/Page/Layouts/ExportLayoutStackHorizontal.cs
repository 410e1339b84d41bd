// Stand-in for the platform framework's printed horizontal stack layout: not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportLayoutStackHorizontal : ExportElement
    {
        public ExportElement[] Children { get; set; }
    }
}
