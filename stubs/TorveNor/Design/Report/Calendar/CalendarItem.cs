// Stand-in for the platform framework's CalendarItem: not the maker's code.
namespace TorveNor.Design.Report.Calendar
{
    public partial class CalendarItem
    {
    }
}
