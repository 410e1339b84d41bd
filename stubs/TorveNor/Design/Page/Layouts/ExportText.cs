// Stand-in for the platform framework's printed text element: not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportText : ExportElement
    {
        public string Text { get; set; }
        public ExportTextAlignment HorizontalAlignment { get; set; }
        public ExportTextAlignment VerticalAlignment { get; set; }
    }
}
