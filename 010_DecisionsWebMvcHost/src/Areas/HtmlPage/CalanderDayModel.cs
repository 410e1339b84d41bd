/*
 * Models one day cell of a month calendar view. It marks days outside the calendar's current year
 * and month as inactive, flags today, and keeps only the month's items that start on this day.
 */
using TorveNor.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Decisions.Web.Mvc.Host.AjaxModels;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage
{
    public class CalanderDayModel : AbstractCalenderDayModel
    {
        public CalanderDayModel(DateTime day, int seqNo, CalenderModel calenderModel, IEnumerable<TorveNor.Design.Report.Calendar.CalendarItem> calenderItemsForMonth)
            : base(seqNo)
        {
            Day = day;

            IsInactive = DateTimeUtilities.CompareYearMonth(day, calenderModel.CurrentDay) != 0;
            // This is exact DateTime equality, so a day that carries a time of day never counts as
            // today.
            IsToday = day == DateTime.Today;

            // Where is deferred, so ItemCount is counted once here, but every later enumeration of
            // CalenderItemsForDay runs the filter over the month's items again.
            this.CalenderItemsForDay = calenderItemsForMonth.Where(x => IncludeCalendarItem(x, day));
            ItemCount = this.CalenderItemsForDay.Count();

            this.DayId = Guid.NewGuid().ToString();
        }

        public DateTime Day { get; set; }

        public int ItemCount { get; set; }

        public bool IsInactive { get; set; }

        public bool IsToday { get; set; }

        public string ContextId { get; set; }

        public IEnumerable<TorveNor.Design.Report.Calendar.CalendarItem> CalenderItemsForDay { get; set; }

        private bool IncludeCalendarItem(TorveNor.Design.Report.Calendar.CalendarItem item, DateTime date)
        {
            return DateTimeUtilities.CompareDays(item.StartDate, date) == 0;
        }

        public string DayId { get; set; }
    }
}
