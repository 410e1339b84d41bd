// Stand-in for the platform server's sign-in records: not the maker's code. Table "credentials":
// the password (and Facebook ID) that signs an account in. Table "sessions": the sessions that
// LoginUser opened. A guest signs in as the account "GUEST ACCOUNT" while the portal settings
// allow guests.
using System;
using System.Linq;
using TorveNor.ServiceLayer.Services.Accounts;
using Portal = TorveNor.ServiceLayer.Services.Portal;
using TorveNor.ServiceLayer.Utilities;

namespace TorveNor.StandIn
{
    public class Credential
    {
        public string AccountID { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
        public string FacebookID { get; set; }
    }

    public class Session
    {
        public string SessionValue { get; set; }
        public string AccountID { get; set; }
    }

    public static class Authentication
    {
        /// <summary>The account a guest context signs in as, while the portal settings allow guests.</summary>
        public const string GuestAccountID = "GUEST ACCOUNT";

        /// <summary>The account that a user context signs in as; an exception when its credentials are wrong.</summary>
        public static string AccountIDFor(AbstractUserContext userContext)
        {
            lock (PlatformStore.Sync)
            {
                var credentials = PlatformStore.Table<Credential>("credentials");
                Credential found = null;
                var password = userContext as PasswordCredentialsUserContext;
                var facebook = userContext as FacebookCredentialsUserContext;
                var session = userContext as SessionUserContext;
                if (password != null)
                    found = credentials.FirstOrDefault(c => string.Equals(c.UserID, password.UserID, StringComparison.OrdinalIgnoreCase) && c.Password == password.Password);
                else if (facebook != null)
                    found = credentials.FirstOrDefault(c => !string.IsNullOrEmpty(c.FacebookID) && c.FacebookID == facebook.FacebookID);
                else if (session != null)
                {
                    var open = PlatformStore.Table<Session>("sessions").FirstOrDefault(s => s.SessionValue == session.SessionValue);
                    if (open != null)
                        return open.AccountID;
                }
                else if (userContext is GuestUserContext && PlatformStore.Single<Portal.PortalSettings>("portalsettings").EnableGuestAccount)
                    return GuestAccountID;
                if (found == null)
                    throw new UnauthorizedAccessException("Invalid user credentials");
                return found.AccountID ?? found.UserID;
            }
        }

        public static Account AccountFor(AbstractUserContext userContext)
        {
            string id = AccountIDFor(userContext);
            return PlatformStore.Table<Account>("accounts").FirstOrDefault(a => a.AccountID == id);
        }
    }
}
