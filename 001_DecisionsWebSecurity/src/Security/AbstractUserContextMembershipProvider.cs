/*
 * Gives membership providers that sign in with a platform user context one shared check,
 * VerifyUserContext, which asks the account service to log the context in and turns any failure
 * into false after logging it. The rest of the class fixes the membership settings to constant
 * answers and makes every user-management operation throw. A derived provider therefore only has
 * to supply ValidateUser, which MembershipProvider leaves abstract, and can build it on
 * VerifyUserContext.
 */
using System;
using System.Web.Security;
using TorveNor;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Utilities;

namespace Decisions.Web.Security.Security
{
    /// <summary>
    /// Base of the membership providers that sign in with a platform user context: the platform
    /// server checks the context. Members the platform doesn't offer here are not supported.
    /// </summary>
    public abstract class AbstractUserContextMembershipProvider : MembershipProvider
    {
        /// <summary>
        /// One logger for every instance and every derived provider, since the field is static.
        /// </summary>
        private static Log log = new Log(typeof(AbstractUserContextMembershipProvider));

        /// <summary>
        /// True when the platform server accepts the context's credentials.
        /// </summary>
        protected bool VerifyUserContext(AbstractUserContext userContext)
        {
            try
            {
                // The call's result is not used, so success means only that LoginUser returned
                // without throwing; a context the server rejects gives false only if that
                // rejection surfaces as an exception.
                new AccountServiceClient().LoginUser(userContext);
                return true;
            }
            catch (Exception ex)
            {
                // Every exception type ends up here, transport failures included, so false can
                // mean rejected credentials or an unreachable server; the log is the only place
                // the cause is kept.
                log.LogError(this, ex);
                return false;
            }
        }

        /// <summary>
        /// Plain storage with no default: it stays null until configuration or a caller assigns it.
        /// </summary>
        public override string ApplicationName { get; set; }
        /// <summary>
        /// The constant settings from here down report that password reset and retrieval are off,
        /// that no attempt limit, length or character rules apply (the zeros and the null pattern),
        /// and that passwords are in Clear format.
        /// </summary>
        public override bool EnablePasswordReset { get { return false; } }
        public override bool EnablePasswordRetrieval { get { return false; } }
        public override int MaxInvalidPasswordAttempts { get { return 0; } }
        public override int MinRequiredNonAlphanumericCharacters { get { return 0; } }
        public override int MinRequiredPasswordLength { get { return 0; } }
        public override int PasswordAttemptWindow { get { return 0; } }
        public override MembershipPasswordFormat PasswordFormat { get { return MembershipPasswordFormat.Clear; } }
        public override string PasswordStrengthRegularExpression { get { return null; } }
        public override bool RequiresQuestionAndAnswer { get { return false; } }
        public override bool RequiresUniqueEmail { get { return true; } }

        /// <summary>
        /// Every user-management operation from here down throws NotImplementedException, so calls
        /// through Membership to create, find, change or delete users fail at run time.
        /// </summary>
        public override bool ChangePassword(string username, string oldPassword, string newPassword) { throw new NotImplementedException(); }
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) { throw new NotImplementedException(); }
        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status) { throw new NotImplementedException(); }
        public override bool DeleteUser(string username, bool deleteAllRelatedData) { throw new NotImplementedException(); }
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotImplementedException(); }
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotImplementedException(); }
        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) { throw new NotImplementedException(); }
        public override int GetNumberOfUsersOnline() { throw new NotImplementedException(); }
        public override string GetPassword(string username, string answer) { throw new NotImplementedException(); }
        public override MembershipUser GetUser(string username, bool userIsOnline) { throw new NotImplementedException(); }
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) { throw new NotImplementedException(); }
        public override string GetUserNameByEmail(string email) { throw new NotImplementedException(); }
        public override string ResetPassword(string username, string answer) { throw new NotImplementedException(); }
        public override bool UnlockUser(string userName) { throw new NotImplementedException(); }
        public override void UpdateUser(MembershipUser user) { throw new NotImplementedException(); }
    }
}
