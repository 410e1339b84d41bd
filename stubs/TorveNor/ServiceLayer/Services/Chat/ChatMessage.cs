// Stand-in for the platform framework's ChatMessage: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Chat
{
    public partial class ChatMessage
    {
    }
}
