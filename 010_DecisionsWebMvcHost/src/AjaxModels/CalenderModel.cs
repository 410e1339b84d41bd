using TorveNor.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using Decisions.Web.Mvc.Host.Areas.HtmlPage;

namespace Decisions.Web.Mvc.Host.AjaxModels
{
    /// <summary>
    /// the class will contain the model for the calendar ajax call 
    /// </summary>
    public class CalenderModel
    {
        public List<CalanderDayModel> CalanderDays { get; set; }
        public List<CalenderDayTitleModel> CalenderDayTitles  { get; set; }

        /// <summary>
        /// the constructor for the calendar model
        /// </summary>
        /// <param name="dateTime">the firstday of the month that will be displayed</param>
       public CalenderModel( DateTime? dateTime = null)
       {
            //setting the calendar for Gregorian
            Calendar = new GregorianCalendar();
            //set the current date as today
            CurrentDay = dateTime == null ? DateTime.Today : dateTime.Value; ;
            //the days the we will display in the calendar
            CalanderDays = new List<CalanderDayModel>();
            //the title of the days of the week
            CalenderDayTitles = new List<CalenderDayTitleModel>();

            // Both neighbouring months are worked out once here; setting CurrentDay later leaves
            // NextMonthDate and PreviousMonthDate unchanged.
            PreviousMonthDate = PrevMonth(CurrentDay);

            NextMonthDate = NextMonth(CurrentDay);
        }

        //the property that used to set the value of the date
        public DateTime CurrentDay { get; set; }
        /// <summary>
        /// the calendar container will set tha type of calendar that will be used
        /// </summary>
        public Calendar Calendar { get;set; }

        /// <summary>
        /// to know how many day is preset in the previous month
        /// </summary>
        public int PreviousMonthDays()
        {
            // Measured from CurrentDay's own weekday, so it only matches the month grid when
            // CurrentDay is the first of a month.
            return PreviousMonthDays(CurrentDay);
        }

        private DateTime? PrevMonth(DateTime dateTime)
        {
            return DateTimeUtilities.AddMonths(DateTimeUtilities.DiscardDayTime(dateTime), -1);
        }

        private DateTime? NextMonth(DateTime dateTime)
        {
            return DateTimeUtilities.AddMonths(DateTimeUtilities.DiscardDayTime(dateTime), 1);
        }

        public int PreviousMonthDays(DateTime firstOfMonth)
        {
            // The result is the weekday's offset from the culture's first day of week; adding 7
            // keeps the left side of % non-negative, since in C# the remainder keeps the sign.
            DayOfWeek previousMonthDay = Calendar.GetDayOfWeek(firstOfMonth);
            //the condition to know if the preday is before or after the first day of the week
            var daysFromPreMonth = ((int)previousMonthDay - (int)DateTimeUtilities.GetCurrentDateFormat().FirstDayOfWeek + 7) % 7;
            // A month starting on the first day of the week gets 7 leading days, not 0. With
            // Sunday first, a Wednesday start gives 3; with Monday first, a Sunday start gives 6.
            return daysFromPreMonth == 0 ? 7 : daysFromPreMonth;
        }

        //return the first day of the month 
        public DateTime FirstDateOfMonth()
        {
    
            return FirstDateOfMonth(CurrentDay);
        }

        public DateTime FirstDateOfMonth(DateTime dateTime)
        {
            return DateTimeUtilities.DiscardDayTime(dateTime);
            
        }

        public DateTime LastDateOfMonth()
        {
            return LastDateOfMonth(CurrentDay);
        }

        public DateTime LastDateOfMonth(DateTime dateTime)
        {
            int days = Calendar.GetDaysInMonth(dateTime.Year, dateTime.Month);
            // The last day comes from Calendar, so a leap-year February gives day 29; times with
            // fractional seconds after 23:59:59 fall outside this bound.
            return new DateTime(dateTime.Year, dateTime.Month, days, 23, 59, 59);

        }

        public string MonthAndYear
        {
            get { return CurrentDay.ToString("Y", DateTimeUtilities.GetCurrentDateFormat()); }
        }

        public string Month
        {
            get { return CurrentDay.ToString("MMMM",DateTimeUtilities.GetCurrentDateFormat()); }
        }

        public string Year
        {
            get { return CurrentDay.ToString("yyyy",DateTimeUtilities.GetCurrentDateFormat()); }
        }
        public DateTime? NextMonthDate { get; private set; }

        public DateTime? PreviousMonthDate { get; private set; }

        public string InstanceId { get; set; }

        public string ContextId { get; set; }

    }
}
