/*
 * Page part holding one chat id, chosen through an entity picker given the Folder type and marked
 * required with the message "Chat is not selected". The setter raises change notices for ChatId
 * and for IsChatSelected, whose value depends on the id.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow.Service;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.Chat;
using TorveNor.ServiceLayer.Services.Folder;

namespace Welnotec.Components.Page.Chat
{
    public class ChatPart : SilverPart
    {
        #region Properties

        /// <summary>
        /// Chat
        /// </summary>
        /// <value>The type of the chat.</value>
        [WritableValue]
        [RequiredProperty("Chat is not selected")]
        [PropertyClassification(new[] { "Chat" }, "Select Chat", 1)]
        [EntityPickerEditor(new [] {typeof(Folder) },
            "Chat", false, false, false)]
        public string ChatId
        {
            get { return chatId; }
            set
            {
                chatId = value;
                OnPropertyChanged("ChatId");
                // Raised alongside ChatId so anything bound to whether a chat is selected
                // refreshes on every assignment.
                OnPropertyChanged("IsChatSelected");
            }
        }

        private string chatId;

        #endregion
    }
}
