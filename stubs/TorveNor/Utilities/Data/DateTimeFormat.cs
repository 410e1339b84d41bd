// Stand-in for the platform framework's date and time display formats: not the maker's code.

namespace TorveNor.Utilities.Data
{
    public enum DateTimeFormat
    {
        DateAndTime_Long,
        DateAndTime_Short,
        DateAndTime_Short_NumericFormat,
        DateAndTime_Short_NumericFormat_NoOffset,
        Date_Long,
        Date_Short,
        MonthDay_Long,
        MonthDay_Short,
        MonthYear_Long,
        Month_Short,
        TimeDayMonthDayOfWeek,
        Time_Long,
        Time_Short,
        Year_Short
    }
}
