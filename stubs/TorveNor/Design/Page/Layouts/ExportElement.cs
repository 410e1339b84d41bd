// Stand-in for the platform framework's base of the print layout elements: not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public abstract partial class ExportElement
    {
        public string Id { get; set; }
        public ExportDimension Width { get; set; }
        public ExportDimension Height { get; set; }
    }
}
