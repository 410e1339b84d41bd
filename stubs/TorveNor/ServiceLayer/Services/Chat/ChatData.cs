// Stand-in for the platform's chat of a folder (a row of the stand-in store's "chats" table): not the maker's code.
namespace TorveNor.ServiceLayer.Services.Chat
{
    public partial class ChatData
    {
        public string ChatId { get; set; }
        public string Name { get; set; }
        public ChatType ChatType { get; set; }
        public ChatClosingOptions ClosingOptions { get; set; }
        public string FolderId { get; set; }
        public string ExpiresInDays { get; set; }
        public System.Collections.Generic.List<ChatParticipant> Participants { get; set; } = new System.Collections.Generic.List<ChatParticipant>();
        public System.Collections.Generic.List<ChatMessage> Messages { get; set; } = new System.Collections.Generic.List<ChatMessage>();
    }
}
