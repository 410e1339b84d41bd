// Stand-in for the platform framework's ChatParticipant: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Chat
{
    public partial class ChatParticipant
    {
    }
}
