/*
 * Holds one grouped bar entry: a group label, a stack name and an integer stack value.
 */
using TorveNor.Design.Flow.Mapping;
using TorveNor.Design.Flow;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities
{
    public class GroupedBars
    {
        public string GroupNo { get; set; }
        public string StackName { get; set; }
        public int    StackValue { get; set; }

    }
}
