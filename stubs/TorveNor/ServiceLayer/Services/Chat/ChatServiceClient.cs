// Stand-in for the platform's chat service client: not the maker's code. Chats are rows of the
// "chats" table of TorveNor.StandIn.PlatformStore (ChatData: a folder's chat, its participants
// and messages); whoever posts joins the chat.
using System;
using System.Linq;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.Chat
{
    public partial class ChatServiceClient
    {
        public string CreateChat(AbstractUserContext userContext, string name, ChatType chatType, ChatClosingOptions closingOptions, string folderId, string expiresInDays)
        {
            lock (PlatformStore.Sync)
            {
                var chat = new ChatData { ChatId = Guid.NewGuid().ToString(), Name = name, ChatType = chatType, ClosingOptions = closingOptions, FolderId = folderId, ExpiresInDays = expiresInDays };
                PlatformStore.Table<ChatData>("chats").Add(chat);
                PlatformStore.Save("chats");
                return chat.ChatId;
            }
        }

        /// <summary>The participants of the folder's chat.</summary>
        public ChatParticipant[] CurrentParticipants(AbstractUserContext userContext, string folderId)
        {
            lock (PlatformStore.Sync)
            {
                ChatData chat = PlatformStore.Table<ChatData>("chats").FirstOrDefault(c => c.FolderId == folderId || c.ChatId == folderId);
                return chat == null ? new ChatParticipant[0] : chat.Participants.ToArray();
            }
        }

        public void PostMessage(AbstractUserContext userContext, string chatId, string message)
        {
            lock (PlatformStore.Sync)
            {
                ChatData chat = Chat(chatId);
                Account account = Authentication.AccountFor(userContext);
                string from = account == null ? null : account.EntityName;
                if (account != null && !chat.Participants.Any(p => p.AccountID == account.AccountID))
                    chat.Participants.Add(new ChatParticipant { AccountID = account.AccountID, Name = account.EntityName });
                chat.Messages.Add(new ChatMessage { From = from, Message = message, PostedOn = DateTime.Now });
                PlatformStore.Save("chats");
            }
        }

        public ChatMessage[] GetMessageHistory(AbstractUserContext userContext, string chatId, DateTime from, DateTime to)
        {
            lock (PlatformStore.Sync)
                return Chat(chatId).Messages.Where(m => m.PostedOn >= from && m.PostedOn <= to).ToArray();
        }

        public ChatMessage[] GetMessageHistoryFromBeginning(AbstractUserContext userContext, string chatId, DateTime to)
        {
            return GetMessageHistory(userContext, chatId, DateTime.MinValue, to);
        }

        public ParentFolderData[] GetParentFolders(AbstractUserContext userContext, string folderId)
        {
            FolderViewData view = new FolderServiceClient().GetFolderViewData(userContext, folderId);
            return view == null ? new ParentFolderData[0] : view.Parents;
        }

        private static ChatData Chat(string chatId)
        {
            ChatData chat = PlatformStore.Table<ChatData>("chats").FirstOrDefault(c => c.ChatId == chatId || c.FolderId == chatId);
            if (chat == null)
                throw new ArgumentException("No chat " + chatId);
            return chat;
        }
    }
}
