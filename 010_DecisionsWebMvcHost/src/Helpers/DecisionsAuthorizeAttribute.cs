/*
 * Lets a request through only if the user is authenticated, and, when a session exists and the
 * handler needs session state, only if the lock service does not report the portal as locked for
 * that session. The last word then goes to the base AuthorizeAttribute check of users and roles.
 */
using Decisions.Web.Mvc.Host.Areas.HtmlPage;
using System;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.SessionState;
using Decisions.Web.Security;
using TorveNor.ServiceLayer.Utilities;

namespace Decisions.Web.Mvc.Host.Helpers
{
    public class DecisionsAuthorizeAttribute : AuthorizeAttribute
    {
        protected override bool AuthorizeCore(HttpContextBase httpContext)
        {
            if (httpContext == null) throw new ArgumentNullException("httpContext");

            IPrincipal user = httpContext.User;
            if (!user.Identity.IsAuthenticated)
                return false;

            // The lock check is keyed by session ID, so it is skipped when there is no session or
            // the handler does not ask for session state.
            if (httpContext.Session != null && httpContext.Handler is IRequiresSessionState)
            {
                AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();
                bool isLocked = ServiceHolder.LockUtilsServiceClient.IsPortalLocked(userContext, httpContext.Session.SessionID);
                if (isLocked) return false;
            }
            return base.AuthorizeCore(httpContext);
        }
    }
}
