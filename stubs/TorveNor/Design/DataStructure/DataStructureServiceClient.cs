// Stand-in for the platform's data structure service client: not the maker's code. The entity
// types that live in folders are the types of the "entities" table of TorveNor.StandIn.PlatformStore.
using System.Linq;
using TorveNor.Data.ORMapper;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.Design.DataStructure
{
    public partial class DataStructureServiceClient
    {
        public string[] GetAllFolderEntityTypes(AbstractUserContext userContext)
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Table<EntityHeaderData>("entities").Select(e => e.TypeName).Where(t => t != null).Distinct().ToArray();
        }
    }
}
