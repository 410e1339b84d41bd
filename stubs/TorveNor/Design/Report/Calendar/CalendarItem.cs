// Stand-in for the platform's calendar entry of a report row: not the maker's code.
using System;
namespace TorveNor.Design.Report.Calendar
{
    public partial class CalendarItem
    {
        public DateTime StartDate { get; set; }
        public string Title { get; set; }
        public string EntityId { get; set; }
    }
}
