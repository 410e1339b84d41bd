// Stand-in for the platform's account service client: not the maker's code. Answers from the
// "accounts", "credentials", "sessions" and "groups" tables of TorveNor.StandIn.PlatformStore.
using System;
using System.Collections.Generic;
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

        /// <summary>Adds the account with a password that signs it in; its e-mail address must be new.</summary>
        public void AddNewAccount(AbstractUserContext userContext, Account account, string[] groupIds, string password)
        {
            lock (PlatformStore.Sync)
            {
                Authentication.AccountIDFor(userContext);
                if (GetByEmail(userContext, account.EmailAddress) != null)
                    throw new InvalidOperationException("an account with e-mail " + account.EmailAddress + " already exists");
                account.AccountID = account.AccountID ?? Guid.NewGuid().ToString();
                account.EntityName = account.EntityName ?? account.EmailAddress;
                account.CreatedOnDate = DateTime.Now;
                PlatformStore.Table<Account>("accounts").Add(account);
                PlatformStore.Table<Credential>("credentials").Add(new Credential { AccountID = account.AccountID, UserID = account.EmailAddress, Password = password });
                PlatformStore.Save("accounts");
                PlatformStore.Save("credentials");
                if (groupIds != null)
                    SetAccountGroups(userContext, account.AccountID, groupIds);
            }
        }

        /// <summary>Removes the account, what signs it in and its group memberships.</summary>
        public void Delete(AbstractUserContext userContext, string accountId)
        {
            lock (PlatformStore.Sync)
            {
                Authentication.AccountIDFor(userContext);
                PlatformStore.Table<Account>("accounts").RemoveAll(a => a.AccountID == accountId);
                PlatformStore.Table<Credential>("credentials").RemoveAll(c => (c.AccountID ?? c.UserID) == accountId);
                PlatformStore.Save("accounts");
                PlatformStore.Save("credentials");
                SetAccountGroups(userContext, accountId, new string[0]);
            }
        }

        /// <summary>Makes the account a member of exactly the given groups.</summary>
        public void SetAccountGroups(AbstractUserContext userContext, string accountId, string[] groupIds)
        {
            lock (PlatformStore.Sync)
            {
                Authentication.AccountIDFor(userContext);
                foreach (Group group in PlatformStore.Table<Group>("groups"))
                {
                    group.AccountIDs.Remove(accountId);
                    if (groupIds.Contains(group.GroupId))
                        group.AccountIDs.Add(accountId);
                }
                PlatformStore.Save("groups");
            }
        }
    }
}
