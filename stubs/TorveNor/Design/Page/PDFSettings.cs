// Stand-in for the platform framework's PDFSettings: not the maker's code.
namespace TorveNor.Design.Page
{
    public partial class PDFSettings
    {
    }
}
