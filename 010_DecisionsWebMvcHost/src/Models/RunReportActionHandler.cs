/*
 * Builds the relative URL that runs a report from its id and folder id. The HTML display type gets
 * a Page/RunReport route with navigationBehaviour=Window, and any other type gets ReportRun.aspx.
 * SessionID is appended only when a non-empty session id is given.
 */
using System.Web;
using Decisions.Web.Mvc.Host.Controllers;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.Flow;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Actions;

namespace Decisions.Web.Mvc.Host.Models
{
    public class RunReportActionHandler
    {

        public static string GetRunRelativeUrlByReportId(string SessionId, string reportID, string DispalyType, string folderId)
        {
            // This is an exact, case-sensitive test. Any other value, null included, takes the
            // ReportRun.aspx branch.
            if (DispalyType == "HTML")
            {
                if (!string.IsNullOrEmpty(SessionId))
                {
                    return "Page/RunReport?reportID=" + HttpUtility.UrlDecode(reportID) + "&folderID=" + HttpUtility.UrlDecode(folderId) + "&navigationBehaviour=" + HttpUtility.UrlDecode("Window") + "&SessionID=" + HttpUtility.UrlEncode(SessionId);


                }
                return "Page/RunReport?reportID=" + HttpUtility.UrlDecode(reportID) + "&folderID=" + HttpUtility.UrlDecode(folderId)
                    + "&navigationBehaviour=" + HttpUtility.UrlDecode("Window");
            }
            else
            {
                if (!string.IsNullOrEmpty(SessionId))
                {
                    // The key names here are reportId and folderId, which differ in case from
                    // reportID and folderID in the HTML branch.
                    return "ReportRun.aspx?reportId=" + HttpUtility.UrlDecode(reportID) + "&folderId=" + HttpUtility.UrlDecode(folderId) + "&SessionID=" + HttpUtility.UrlEncode(SessionId);
                }
                return "ReportRun.aspx?reportId=" + HttpUtility.UrlDecode(reportID) + "&folderId=" + HttpUtility.UrlDecode(folderId);
            }
        }

    }
}
