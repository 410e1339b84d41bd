/*
 * Maps ASP.NET roles onto groups. Role names are group entity names, and usernames are email
 * addresses. Each query passes the UserContext property to an account or group service client that
 * is created lazily. The operations that add, create, delete or remove roles, FindUsersInRole and
 * ApplicationName throw NotImplementedException, so only read queries work.
 */
using TorveNor;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Services.Groups;
using TorveNor.ServiceLayer.Utilities;
using System;
using System.Linq;
using System.Web.Security;

namespace Decisions.Web.Security.Security
{
    public class GroupRoleProvider : RoleProvider
    {
        private AbstractUserContext _userContext;
        /// <summary>
        /// Lazy defers creating each client until the first query that needs it, and with its
        /// default thread-safety mode creates it at most once per provider instance.
        /// </summary>
        private Lazy<AccountServiceClient> _accountService = new Lazy<AccountServiceClient>(() => new AccountServiceClient());
        private Lazy<GroupServiceClient> _groupService= new Lazy<GroupServiceClient>(() => new GroupServiceClient());

        public AbstractUserContext UserContext { get => _userContext; set => _userContext = value; }
        
        protected static Log log = new Log(typeof(GroupRoleProvider));
        public override void AddUsersToRoles(string[] usernames, string[] roleNames)
        {
            throw new NotImplementedException();
        }

        public override string ApplicationName
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public override void CreateRole(string roleName)
        {
            throw new NotImplementedException();
        }

        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole)
        {
            throw new NotImplementedException();
        }

        public override string[] FindUsersInRole(string roleName, string usernameToMatch)
        {
            throw new NotImplementedException();
        }

        public override string[] GetAllRoles()
        {
            // A null result from the service becomes an empty array, so callers get an array
            // rather than null.
            Group[] groups = _groupService.Value.GetAll(UserContext);
            if (groups == null)
                return new string[0];
            return groups.Select(g => g.EntityName).ToArray();
        }

        public override string[] GetRolesForUser(string username)
        {
            if (string.IsNullOrWhiteSpace(username))
                throw new ArgumentException("username");            
            var uc = UserContext;
            // The username is looked up as an email, and the groups for that account ID become the
            // role names. A null or empty group result gives an empty array.
            var user = _accountService.Value.GetByEmail(uc, username);
            var groups = _groupService.Value.GetGroupsForAccount(uc, user.AccountID);
            if (groups != null && groups.Length > 0)
                return groups.Select(g => g.EntityName).ToArray();
            return new string[0];
        }

        public override string[] GetUsersInRole(string roleName)
        {
            if (string.IsNullOrWhiteSpace(roleName))
                throw new ArgumentException("roleName");

            var uc = UserContext;
            // An unknown group name raises the same ArgumentException as a blank one. Members are
            // returned by email, matching the usernames GetRolesForUser accepts.
            var group = _groupService.Value.GetByGroupName(uc, roleName);

            if (group == null)
                throw new ArgumentException("roleName");

            var accounts = _groupService.Value.GetAccountsForGroup(uc, group.GroupId);
            return accounts.Select(a => a.EmailAddress).ToArray();
        }

        public override bool IsUserInRole(string username, string roleName)
        {
            if (string.IsNullOrWhiteSpace(username))
                throw new ArgumentException("username");            

            if (string.IsNullOrWhiteSpace(roleName))
                throw new ArgumentException("roleName");

            // Contains uses default string equality, so matching is exact and case-sensitive:
            // Admins does not match admins.
            return GetRolesForUser(username).Contains(roleName);
        }

        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames)
        {
            throw new NotImplementedException();
        }

        public override bool RoleExists(string roleName)
        {
            if (string.IsNullOrWhiteSpace(roleName))
                throw new ArgumentException("roleName");            
            var uc = UserContext;
            var groups = _groupService.Value.GetAll(uc);
            if (groups == null)
                return false;
            // string.Equals without a comparison type is ordinal, so this check is case-sensitive
            // just like IsUserInRole.
            return groups.Any(g => string.Equals(g.EntityName, roleName));
        }
    }
}
