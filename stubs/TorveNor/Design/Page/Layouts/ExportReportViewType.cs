// Stand-in for the platform framework's ExportReportViewType: not the maker's code.
namespace TorveNor.Design.Page.Layouts
{
    public enum ExportReportViewType
    {
        AsBlurb,
        AsGrid,
        AsTextList,
        BlurbView,
        CalendarView,
        CellsView,
        Data,
        TextView
    }
}
