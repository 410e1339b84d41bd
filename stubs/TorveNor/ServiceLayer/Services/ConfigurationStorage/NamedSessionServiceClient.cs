// Stand-in for the platform's named-session service client: not the maker's code. Answers from the
// "namedsessions" table of TorveNor.StandIn.PlatformStore (NamedSession rows).
using System.Linq;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class NamedSessionServiceClient
    {
        public NamedSession[] GetAllNamedSession(AbstractUserContext userContext)
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Table<NamedSession>("namedsessions").ToArray();
        }

        /// <summary>The session value kept under the named session with that ID; null when there is none.</summary>
        public string GetSessionIdByValue(AbstractUserContext userContext, string namedSessionId)
        {
            lock (PlatformStore.Sync)
            {
                NamedSession session = PlatformStore.Table<NamedSession>("namedsessions").FirstOrDefault(s => s.Id == namedSessionId);
                return session == null ? null : session.SessionValue;
            }
        }
    }
}
