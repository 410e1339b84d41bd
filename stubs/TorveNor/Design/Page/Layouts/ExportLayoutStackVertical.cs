// Stand-in for the platform framework's printed vertical stack layout: not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportLayoutStackVertical : ExportElement
    {
        public ExportElement[] Children { get; set; }
    }
}
