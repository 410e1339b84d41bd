/*
 * Sizing modes for a matrix cell. The Description attributes supply display text, and Stretch has
 * none.
 */
using System.ComponentModel;
using System.Web;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
    public enum MatrixCellSizeMode
    {
        [Description("Auto Size")]
        Auto,
        Stretch,
        [Description("Use Minimum")]
        UseMinimum,
        [Description("Use Specified Value")]
        UseValue
    }
}
