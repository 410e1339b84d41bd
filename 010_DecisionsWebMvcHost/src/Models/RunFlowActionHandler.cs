/*
 * Builds relative URLs that run a flow, either by its id or by its alias. The id form picks a
 * Home/RunFlow route when the display type is HTML and a FlowRun.aspx page otherwise. It then
 * appends editingContext and SessionID only when they are non-empty. The alias form builds a
 * Flows/ path with an optional editingContext, and every value placed in the path or query is
 * URL-encoded.
 */
using System.Web;
using Decisions.Web.Mvc.Host.Controllers;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.Flow;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Actions;

namespace Decisions.Web.Mvc.Host.Models
{
    public class RunFlowActionHandler
    {
        /// <summary>
        /// Returns the relative run URL of a flow by its ID.
        /// </summary>
        public static string GetRunRelativeUrlByFlowId(string flowId, string editingContext, string DispalyType, string SessionId)
        {
            // This is an exact, case-sensitive match. Null, "Auto", "Silverlight" and "html" all
            // fall through to the FlowRun.aspx branch.
            if (DispalyType == "HTML")
            {
                // Null and empty are treated alike, so an empty session id leaves SessionID out.
                // For example, flowId "a b" with no session and no context gives
                // "Home/RunFlow?FlowId=a+b".
                if (!string.IsNullOrEmpty(SessionId))
                {
                    if (!string.IsNullOrEmpty(editingContext))
                    {
                        return "Home/RunFlow?FlowId=" + HttpUtility.UrlEncode(flowId) + "&editingContext=" + HttpUtility.UrlEncode(editingContext) + "&SessionID=" + HttpUtility.UrlEncode(SessionId);
                    }
                    else
                        return "Home/RunFlow?FlowId=" + HttpUtility.UrlEncode(flowId) + "&SessionID=" + HttpUtility.UrlEncode(SessionId);
                }
                else if (!string.IsNullOrEmpty(editingContext))
                {
                    return "Home/RunFlow?FlowId=" + HttpUtility.UrlEncode(flowId) + "&editingContext=" + HttpUtility.UrlEncode(editingContext);
                }
                else
                    return "Home/RunFlow?FlowId=" + HttpUtility.UrlEncode(flowId);
            }
            else
            {
                if (!string.IsNullOrEmpty(SessionId))
                {
                    if (!string.IsNullOrEmpty(editingContext))
                    {
                        // This branch spells the key flowId in lower case, while the HTML branch
                        // uses FlowId.
                        return "FlowRun.aspx?flowId=" + HttpUtility.UrlEncode(flowId) + "&editingContext=" + HttpUtility.UrlEncode(editingContext) + "&SessionID=" + HttpUtility.UrlEncode(SessionId);
                    }
                    else
                        return "FlowRun.aspx?flowId=" + HttpUtility.UrlEncode(flowId) + "&SessionID=" + HttpUtility.UrlEncode(SessionId);
                }
                else if (!string.IsNullOrEmpty(editingContext))
                {
                    return "FlowRun.aspx?flowId=" + HttpUtility.UrlEncode(flowId) + "&editingContext=" + HttpUtility.UrlEncode(editingContext);
                }
                else
                    return "FlowRun.aspx?flowId=" + HttpUtility.UrlEncode(flowId);
            }
        }

        /// <summary>
        /// No display type or session id is taken here. With editingContext "x" the result is
        /// "Flows/", then the encoded alias, then "?editingContext=x".
        /// </summary>
        public static string GetRunRelativeUrlByAlias(string alias, string editingContext)
        {
            if (string.IsNullOrEmpty(editingContext))
                return "Flows/" + HttpUtility.UrlEncode(alias);
            return "Flows/" + HttpUtility.UrlEncode(alias) + "?editingContext=" + HttpUtility.UrlEncode(editingContext);
        }
    }
}
