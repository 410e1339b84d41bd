// Stand-in for the platform's knowledge base entry (a row of the stand-in store's "knowledgebase" table): not the maker's code.
namespace TorveNor.ServiceLayer.Services.KnowledgeBase
{
    public partial class KnowledgeBaseResult
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string ItemType { get; set; }
        public string PostedBy { get; set; }
        public string FolderId { get; set; }
    }
}
