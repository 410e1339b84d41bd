// Stand-in for the platform framework's ExportElement: not the maker's code.
namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportElement
    {
    }
}
