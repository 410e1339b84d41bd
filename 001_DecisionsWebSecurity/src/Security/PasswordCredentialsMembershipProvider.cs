using TorveNor.ServiceLayer.Utilities;
using TorveNor.ServiceLayer.Services.Accounts;
using System;
using System.Web.Security;

namespace Decisions.Web.Security.Security
{
    /// <summary>
    /// Client-side Membership Provider validates user identifiers with user name and password.
    /// </summary>
    public class PasswordCredentialsMembershipProvider : AbstractUserContextMembershipProvider
    {
        public override bool ValidateUser(string username, string password)
        {
            // Checked through the base verification, with the supplied name and password as the
            // user context.
            var userContext = new PasswordCredentialsUserContext() { UserID = username, Password = password };
            return VerifyUserContext(userContext);
        }

        /// <summary>
        /// Gets information from the data source for a user, looked up by e-mail address.
        /// </summary>
        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            AccountServiceClient client = new AccountServiceClient();
            // Looks up the account under the caller's current user context, with the user name as
            // the email.
            Account account = client.GetByEmail(UserContextHolder.GetCurrentUserContext(), username);
            return new AccountMembershipUser(this.Name, account);
        }

        /// <summary>
        /// Implementation of System.Web.Security.MembershipProvider.ChangePassword()
        /// that changes the password of the current user.
        /// </summary>
        public override bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            // Acts on the current user context; the username argument is not used. Any exception
            // is swallowed and reported as false.
            try
            {
                AccountServiceClient client = new AccountServiceClient();
                client.ChangePassword(UserContextHolder.GetCurrentUserContext(), oldPassword, newPassword);
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
