using System.Security.Principal;

namespace Decisions.Web.Security
{
    /// <summary>
    /// Request principal over a DecisionsIdentity; platform roles are not kept on it.
    /// </summary>
    public class DecisionsPrincipal : IPrincipal
    {
        private DecisionsIdentity identity;

        public DecisionsPrincipal(DecisionsIdentity identity)
        {
            this.identity = identity;
        }

        public IIdentity Identity
        {
            get { return identity; }
        }

        public bool IsInRole(string role)
        {
            return false;
        }
    }
}
