// Stand-in for the platform's PDF settings of an export: not the maker's code.
using TorveNor.Design.Page.Layouts;
namespace TorveNor.Design.Page
{
    public partial class PDFSettings
    {
        public ExportElement PrintTemplate { get; set; }
    }
}
