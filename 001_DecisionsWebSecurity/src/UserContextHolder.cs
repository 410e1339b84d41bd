using System.Web;
using TorveNor.ServiceLayer.Utilities;

namespace Decisions.Web.Security
{
    public static class UserContextHolder
    {
        /// <summary>
        /// The user context of the current request's DecisionsIdentity; null outside a request or
        /// for a request that isn't signed in.
        /// </summary>
        public static AbstractUserContext GetCurrentUserContext()
        {
            HttpContext context = HttpContext.Current;
            DecisionsIdentity identity = context != null && context.User != null ? context.User.Identity as DecisionsIdentity : null;
            return identity != null ? identity.UserContext : null;
        }
    }
}
