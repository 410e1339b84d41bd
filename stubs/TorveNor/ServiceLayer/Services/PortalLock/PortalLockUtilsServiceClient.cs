// Stand-in for the platform's portal-lock client: not the maker's code. A locked portal session is
// a row of the "portallocks" table of TorveNor.StandIn.PlatformStore ({SessionId}).
using System.Linq;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.PortalLock
{
    public partial class PortalLock
    {
        public string SessionId { get; set; }
    }

    public partial class PortalLockUtilsServiceClient : TorveNor.StandIn.StandInServiceClient
    {
        public bool IsPortalLocked(AbstractUserContext userContext, string sessionId)
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Table<PortalLock>("portallocks").Any(l => l.SessionId == sessionId);
        }

        public void LockPortal(AbstractUserContext userContext, string sessionId)
        {
            lock (PlatformStore.Sync)
            {
                if (!IsPortalLocked(userContext, sessionId))
                    PlatformStore.Table<PortalLock>("portallocks").Add(new PortalLock { SessionId = sessionId });
                PlatformStore.Save("portallocks");
            }
        }

        public void UnlockPortal(AbstractUserContext userContext, string sessionId)
        {
            lock (PlatformStore.Sync)
            {
                PlatformStore.Table<PortalLock>("portallocks").RemoveAll(l => l.SessionId == sessionId);
                PlatformStore.Save("portallocks");
            }
        }
    }
}
