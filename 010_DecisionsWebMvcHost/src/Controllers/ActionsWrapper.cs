/*
 * Plain data holder that bundles action header entries and action definitions with one header
 * label and a sort order.
 */
using TorveNor.ServiceLayer.Actions;

namespace Decisions.Web.MVC.Host.Controllers
{
    public class ActionsWrapper
    {
        public ActionHeader[] ActionsHeader { get; set; }
        public BaseActionType[] Actions { get; set; }
        public string Header { get; set; }
        public int Order { get; set; }
    }
}
