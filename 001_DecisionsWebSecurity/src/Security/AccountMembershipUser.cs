/*
 * Wraps an Account as an ASP.NET MembershipUser: the entity name becomes the user name and the
 * account ID becomes the provider key. The user is approved and not locked out, and the Account is
 * kept for callers.
 */
using TorveNor.ServiceLayer.Services.Accounts;
using System;
using System.Web.Security;

namespace Decisions.Web.Security.Security
{
    public class AccountMembershipUser : MembershipUser
    {
        private Account _account;
        public AccountMembershipUser(string providerName, Account account) : base(providerName, account.EntityName, account.AccountID, account.EmailAddress, string.Empty, string.Empty, true, false, account.CreatedOnDate, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue)
        {
            this._account = account;
        }

        public Account Account { get {return _account;} }
    }
}
