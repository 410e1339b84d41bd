// Stand-in for the platform's knowledge base client: not the maker's code. Answers from the
// "knowledgebase" table of TorveNor.StandIn.PlatformStore (KnowledgeBaseResult rows).
using System;
using System.Linq;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.KnowledgeBase
{
    public partial class KnowledgeBaseServiceClient
    {
        /// <summary>The entries of the folder with the text in their title or content, of the types and poster asked (none asked: any).</summary>
        public KnowledgeBaseResult[] SearchKnowledeBaseItemsByType(AbstractUserContext userContext, string searchText, string postedBy, string[] itemTypes,
            DateTime? postedAfter, DateTime? postedBefore, string folderId)
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Table<KnowledgeBaseResult>("knowledgebase").Where(r =>
                    (string.IsNullOrEmpty(folderId) || r.FolderId == folderId)
                    && (string.IsNullOrEmpty(postedBy) || string.Equals(r.PostedBy, postedBy, StringComparison.OrdinalIgnoreCase))
                    && (itemTypes == null || itemTypes.Length == 0 || itemTypes.Contains(r.ItemType))
                    && (string.IsNullOrEmpty(searchText) || (r.Title ?? "").IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0
                        || (r.Content ?? "").IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)).ToArray();
        }
    }
}
