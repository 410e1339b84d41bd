using System.Web;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage
{
    /// <summary>
    /// Error message model
    /// </summary>
    public class ErrorModel
    {
        /// <summary>
        /// Error message
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// StackTrace of exception
        /// </summary>
        public string ErrorStackTrace { get; set; }
    }
}
