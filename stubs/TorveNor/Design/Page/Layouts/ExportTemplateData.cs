// Stand-in for the platform framework's print element that stands for a page template value (page number, date, ...): not the maker's code.
using TorveNor.Design.Page;

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportTemplateData : ExportElement
    {
        public PrintPageTemplateDataType ExportData { get; set; }
    }
}
