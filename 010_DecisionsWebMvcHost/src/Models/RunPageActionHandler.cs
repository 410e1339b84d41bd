/*
 * Builds the relative URL that shows a page. The HTML display type gets a bare query string
 * carrying pageName with both bars turned off. Any other type gets a PageView.aspx address keyed
 * by the entity id, and SessionID is appended in either case when a non-empty one is given.
 */
using System.Web;
using Decisions.Web.Mvc.Host.Controllers;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.Flow;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Actions;

namespace Decisions.Web.Mvc.Host.Models
{
    public class RunPageActionHandler
    {
        public static string GetRunRelativeUrlByPageId(string SessionId, string EntityId, string DispalyType, string folderId, string pageName)
        {
            // The HTML result starts with "?" and has no path, so the caller must place it after a
            // base address.
            if (DispalyType == "HTML")
            {
                if (!string.IsNullOrEmpty(SessionId))
                {
                    return "?pageName=" + HttpUtility.UrlEncode(pageName) + "&showTopBar=" + HttpUtility.UrlDecode("false") + "&showSideBar=" + HttpUtility.UrlDecode("false") + "&SessionID=" + HttpUtility.UrlEncode(SessionId);


                }
                return "?pageName=" + HttpUtility.UrlEncode(pageName) + "&showTopBar=" + HttpUtility.UrlDecode("false") + "&showSideBar=" + HttpUtility.UrlDecode("false");
            }
            else
            {
                if (!string.IsNullOrEmpty(SessionId))
                {
                    // This branch identifies the page by EntityId, sent as registrationId together
                    // with action=view.
                    return "PageView.aspx?action=" + HttpUtility.UrlEncode("view") + "&registrationId=" + HttpUtility.UrlEncode(EntityId) + "&SessionID=" + HttpUtility.UrlEncode(SessionId);
                }
                return "PageView.aspx?action=" + HttpUtility.UrlEncode("view") + "&registrationId=" + HttpUtility.UrlEncode(EntityId);
            }
        }
    }
}
