/*
 * Two-valued tag for an intersection: Data is 0, Summary is 1.
 */
using System.Web;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
    public enum IntersectionType
    {
        Data,
        Summary
    }
}
