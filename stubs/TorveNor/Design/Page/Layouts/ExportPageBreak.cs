// Stand-in for the platform framework's print page break element: not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportPageBreak : ExportElement
    {
    }
}
