// Stand-in for the platform framework's DocumentServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Document
{
    public partial class DocumentServiceClient
    {
    }
}
