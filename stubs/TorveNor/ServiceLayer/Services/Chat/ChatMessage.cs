// Stand-in for the platform's chat message: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Chat
{
    public partial class ChatMessage
    {
        public string From { get; set; }
        public string Message { get; set; }
        public System.DateTime PostedOn { get; set; }
    }
}
