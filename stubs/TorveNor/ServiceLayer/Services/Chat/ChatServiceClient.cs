// Stand-in for the platform framework's ChatServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Chat
{
    public partial class ChatServiceClient
    {
    }
}
