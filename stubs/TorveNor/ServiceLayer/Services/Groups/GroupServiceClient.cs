// Stand-in for the platform's group service client: not the maker's code. Answers from the
// "groups" and "accounts" tables of TorveNor.StandIn.PlatformStore.
using System;
using System.Linq;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.Groups
{
    public partial class GroupServiceClient
    {
        public Group[] GetAll(AbstractUserContext userContext)
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Table<Group>("groups").ToArray();
        }

        public Group GetByGroupName(AbstractUserContext userContext, string groupName)
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Table<Group>("groups").FirstOrDefault(g => g.EntityName == groupName);
        }

        public GroupSearchReturn SearchGroups(AbstractUserContext userContext, string criteria, int maxCount)
        {
            lock (PlatformStore.Sync)
                return new GroupSearchReturn
                {
                    GroupIdentifiers = PlatformStore.Table<Group>("groups").Where(g => (g.EntityName ?? "").IndexOf(criteria ?? "", System.StringComparison.OrdinalIgnoreCase) >= 0)
                        .Take(maxCount).Select(g => new GroupIdentifier { Id = g.GroupId, Name = g.EntityName }).ToArray()
                };
        }

        public Group[] GetGroupsForAccount(AbstractUserContext userContext, string accountId)
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Table<Group>("groups").Where(g => g.AccountIDs.Contains(accountId)).ToArray();
        }

        public Account[] GetAccountsForGroup(AbstractUserContext userContext, string groupId)
        {
            lock (PlatformStore.Sync)
            {
                Group group = PlatformStore.Table<Group>("groups").FirstOrDefault(g => g.GroupId == groupId);
                if (group == null)
                    return new Account[0];
                return PlatformStore.Table<Account>("accounts").Where(a => group.AccountIDs.Contains(a.AccountID)).ToArray();
            }
        }

        /// <summary>Adds the group under a new id when it has none.</summary>
        public void AddNewGroup(AbstractUserContext userContext, Group group)
        {
            lock (PlatformStore.Sync)
            {
                Authentication.AccountIDFor(userContext);
                group.GroupId = group.GroupId ?? Guid.NewGuid().ToString();
                PlatformStore.Table<Group>("groups").Add(group);
                PlatformStore.Save("groups");
            }
        }
    }
}
