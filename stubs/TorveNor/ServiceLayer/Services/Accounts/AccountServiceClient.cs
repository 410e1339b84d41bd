// Stand-in for the platform's account service client: not the maker's code. Answers from the
// "accounts", "credentials" and "sessions" tables of TorveNor.StandIn.PlatformStore.
using System;
using System.Linq;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.Accounts
{
    public partial class AccountServiceClient
    {
        public Account GetByEmail(AbstractUserContext userContext, string email)
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Table<Account>("accounts").FirstOrDefault(a => string.Equals(a.EmailAddress, email, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Checks the context's credentials and opens a session for its account.</summary>
        public SessionUserContext LoginUser(AbstractUserContext userContext)
        {
            lock (PlatformStore.Sync)
            {
                string accountId = Authentication.AccountIDFor(userContext);
                var session = new Session { SessionValue = Guid.NewGuid().ToString("N"), AccountID = accountId };
                PlatformStore.Table<Session>("sessions").Add(session);
                PlatformStore.Save("sessions");
                return new SessionUserContext { SessionValue = session.SessionValue };
            }
        }

        /// <summary>Changes the password of the context's account when the old one is right.</summary>
        public void ChangePassword(AbstractUserContext userContext, string oldPassword, string newPassword)
        {
            lock (PlatformStore.Sync)
            {
                string accountId = Authentication.AccountIDFor(userContext);
                Credential credential = PlatformStore.Table<Credential>("credentials").FirstOrDefault(c => (c.AccountID ?? c.UserID) == accountId);
                if (credential == null || credential.Password != oldPassword)
                    throw new UnauthorizedAccessException("The old password is wrong");
                credential.Password = newPassword;
                PlatformStore.Save("credentials");
            }
        }
    }
}
