// Stand-in for the platform framework's printed rich (HTML) text element: not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportHtmlText : ExportElement
    {
        public string HtmlText { get; set; }
    }
}
