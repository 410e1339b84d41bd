// Stand-in for the platform's tagging service client: not the maker's code. Answers from the
// "tags" table of TorveNor.StandIn.PlatformStore (TagData rows).
using System.Linq;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.Tagging
{
    public partial class TaggingServiceClient
    {
        public string[] GetTags(AbstractUserContext userContext, string entityId, string entityTypeName)
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Table<TagData>("tags").Where(t => t.EntityId == entityId).Select(t => t.Tag).ToArray();
        }
    }
}
