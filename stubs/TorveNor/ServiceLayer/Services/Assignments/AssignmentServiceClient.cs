// Stand-in for the platform's assignment service client: not the maker's code. Answers from the
// "assignments" table of TorveNor.StandIn.PlatformStore ({AssignmentId, AccountIDs, Actions}: who a
// task is assigned to and the actions that complete it).
using System.Collections.Generic;
using System.Linq;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.Assignments
{
    public partial class Assignment
    {
        public string AssignmentId { get; set; }
        public List<string> AccountIDs { get; set; } = new List<string>();
        public BaseActionType[] Actions { get; set; } = new BaseActionType[0];
    }

    public partial class AssignmentServiceClient
    {
        public bool IsAccountEffectivelyAssignedTo(AbstractUserContext userContext, string accountId, string assignmentId)
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Table<Assignment>("assignments").Any(a => a.AssignmentId == assignmentId && a.AccountIDs.Contains(accountId));
        }

        public BaseActionType[] GetPrimaryAssignmentActions(AbstractUserContext userContext, string assignmentId)
        {
            lock (PlatformStore.Sync)
            {
                Assignment assignment = PlatformStore.Table<Assignment>("assignments").FirstOrDefault(a => a.AssignmentId == assignmentId);
                return assignment == null ? null : assignment.Actions;
            }
        }
    }
}
