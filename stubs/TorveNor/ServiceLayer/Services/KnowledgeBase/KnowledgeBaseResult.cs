// Stand-in for the platform framework's KnowledgeBaseResult: not the maker's code.
namespace TorveNor.ServiceLayer.Services.KnowledgeBase
{
    public partial class KnowledgeBaseResult
    {
    }
}
