// Stand-in for the platform's participant of a chat: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Chat
{
    public partial class ChatParticipant
    {
        public string AccountID { get; set; }
        public string Name { get; set; }
    }
}
