// Stand-in for the platform framework's report views a print can show: not the maker's code.

namespace TorveNor.Design.Page.Layouts
{
    public enum ExportReportViewType
    {
        Data,
        BlurbView,
        TextView,
        CellsView,
        CalendarView
    }
}
