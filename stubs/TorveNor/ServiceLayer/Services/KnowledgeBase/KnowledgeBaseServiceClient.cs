// Stand-in for the platform framework's KnowledgeBaseServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.KnowledgeBase
{
    public partial class KnowledgeBaseServiceClient
    {
    }
}
