// Stand-in for the platform framework's user contexts: not the maker's code. A context is the
// credential a client sends with each call; the stand-in server checks it in
// AccountServiceClient.LoginUser. Its subclasses are known types, so WCF calls carry any of them.
using System.Runtime.Serialization;

namespace TorveNor.ServiceLayer.Utilities
{
    [KnownType(typeof(PasswordCredentialsUserContext)), KnownType(typeof(FacebookCredentialsUserContext)), KnownType(typeof(SessionUserContext)), KnownType(typeof(GuestUserContext))]
    public abstract partial class AbstractUserContext
    {
    }

    public partial class PasswordCredentialsUserContext : AbstractUserContext
    {
        public string UserID { get; set; }
        public string Password { get; set; }
    }

    public partial class FacebookCredentialsUserContext : AbstractUserContext
    {
        public string FacebookID { get; set; }
    }

    public partial class SessionUserContext : AbstractUserContext
    {
        public string SessionValue { get; set; }
    }
}
