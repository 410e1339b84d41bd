/*
 * A title cell of the calendar grid that holds a day name and passes its sequence number to the
 * shared day-model base.
 */
using System.Web;
using Decisions.Web.Mvc.Host.AjaxModels;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage
{
    public class CalenderDayTitleModel : AbstractCalenderDayModel
    {
        public CalenderDayTitleModel(string dayTitle, int sequenceNo)
            : base(sequenceNo)
        {
            this.DayName = dayTitle;
        }

        public string DayName { get; set; }
    }
}
