// Stand-in for the platform framework's print element that stands for the content slot of a page template: not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportTemplateContent : ExportElement
    {
    }
}
