// Stand-in for the platform's relation service client: not the maker's code. Answers from the
// "relations" table of TorveNor.StandIn.PlatformStore (RelationIdentifier rows).
using System;
using System.Linq;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.Relations
{
    public partial class RelationServiceClient
    {
        public RelationSearchReturn SearchRelations(AbstractUserContext userContext, string criteria, int maxCount)
        {
            lock (PlatformStore.Sync)
                return new RelationSearchReturn
                {
                    RelationIdentifiers = PlatformStore.Table<RelationIdentifier>("relations")
                        .Where(r => (r.Name ?? "").IndexOf(criteria ?? "", StringComparison.OrdinalIgnoreCase) >= 0).Take(maxCount).ToArray()
                };
        }
    }
}
