namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models.PropertyGrid
{
    /// <summary>
    /// One match of the approval-chain picker's search: a user, group or relation by name.
    /// </summary>
    public class Approver
    {
        public string ApproverType { get; set; }
        public string ApproverName { get; set; }
    }
}
