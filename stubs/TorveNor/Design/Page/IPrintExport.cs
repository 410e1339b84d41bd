// Stand-in for the platform framework's contract of components that describe themselves for print: not the maker's code.
using TorveNor.Design.Page.Layouts;

namespace TorveNor.Design.Page
{
    public interface IPrintExport
    {
        ExportElement Export(PrintExportContext context);
    }
}
