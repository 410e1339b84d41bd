/*
 * Builds the identity used for each request's principal. DecisionsIdentity carries the user ID, an
 * instance name and a user context that can be replaced. InstanceHolder reads the instance name
 * back from the current HTTP request's user when that user is a DecisionsPrincipal.
 */
using System.Security.Principal;
using TorveNor.ServiceLayer.Utilities;
using System.Web.Security;
using System.Web;

namespace Decisions.Web.Security
{
    public class DecisionsIdentity : IIdentity
    {
        private string instanceName;
        private string userID;
        private AbstractUserContext userContext;

        public DecisionsIdentity(string instanceName, string userID, AbstractUserContext userContext)
        {
            this.instanceName = instanceName;
            this.userID = userID;
            this.userContext = userContext;
        }

        public string AuthenticationType
        {
            get { return "Forms"; }
        }

        public bool IsAuthenticated
        {
            // This is hard-coded to true, so any principal built on this identity passes
            // IsAuthenticated checks.
            get { return true; }
        }

        public string Name
        {
            get { return userID; }
        }

        public AbstractUserContext UserContext
        {
            get { return userContext; }
            set { userContext = value; }
        }

        public string InstanceName
        {
            get { return instanceName; }
        }
    }

    public class InstanceHolder
    {
        public static string GetCurrentInstanceName()
        {
            // Returns null when there is no request, no user, or a principal of another type. The
            // cast below expects a DecisionsPrincipal's Identity to be a DecisionsIdentity and
            // throws InvalidCastException if it is not.
            if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.User!= null && System.Web.HttpContext.Current.User is DecisionsPrincipal)
            {
                DecisionsIdentity ident = (DecisionsIdentity)((DecisionsPrincipal)System.Web.HttpContext.Current.User).Identity;

                return ident.InstanceName;
            }
            return null;
        }
    }

}
