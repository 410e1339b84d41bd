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

        public Account GetByID(AbstractUserContext userContext, string accountId)
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Table<Account>("accounts").FirstOrDefault(a => a.AccountID == accountId);
        }

        public string GetAccountIDBySessionID(AbstractUserContext userContext, string sessionValue)
        {
            return Authentication.AccountIDFor(new SessionUserContext { SessionValue = sessionValue });
        }

        /// <summary>Signs the user in with the password and gives the session opened.</summary>
        public SessionUserContext GetSessionUserContext(string userId, string password)
        {
            return LoginUser(new PasswordCredentialsUserContext { UserID = userId, Password = password });
        }

        /// <summary>The accounts whose name or e-mail address holds the text.</summary>
        public AccountSearchReturn SearchAccounts(AbstractUserContext userContext, string criteria, string[] groupIds, string[] excludedIds, int maxCount)
        {
            lock (PlatformStore.Sync)
                return new AccountSearchReturn
                {
                    AccountIdentifiers = PlatformStore.Table<Account>("accounts")
                        .Where(a => (a.EntityName ?? "").IndexOf(criteria ?? "", StringComparison.OrdinalIgnoreCase) >= 0 || (a.EmailAddress ?? "").IndexOf(criteria ?? "", StringComparison.OrdinalIgnoreCase) >= 0)
                        .Where(a => excludedIds == null || !excludedIds.Contains(a.AccountID))
                        .Take(maxCount).Select(a => new AccountIdentifier { Id = a.AccountID, Name = a.EntityName }).ToArray()
                };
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
