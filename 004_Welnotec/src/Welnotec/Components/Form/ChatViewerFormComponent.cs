using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.ServiceLayer.Services.Chat;
using TorveNor.ServiceLayer.Services.Folder;

namespace Welnotec.Components.Form
{
    /// <summary>
    /// A form component whose chat comes either from a fixed id or from a named data value.
    /// </summary>
    [Writable]
    public class ChatViewerFormComponent : ContentBase<object>
    {
        private string chatIdVariableName;
        /// <summary>
        /// Gets or sets the name of the chat id variable.
        /// </summary>
        /// <value>The name of the chat id variable.</value>
        [WritableValue]
        [PropertyClassification(2, "Chat Id Data Name", new[] { "Chat" })]
        [PropertyHiddenByValue("StaticInput", true, true)]
        public string ChatIdVariableName
        {
            // Never returns null; an unset name reads as an empty string.
            get {return chatIdVariableName ?? string.Empty; }
            set
            {
                // Null is stored as empty so the getter and saved value agree.
                chatIdVariableName = value  ?? string.Empty;
                OnPropertyChanged("ChatIdVariableName");
            }
        }

        /// <summary>
        /// Gets or sets the static chat identifier.
        /// </summary>
        /// <value>The static chat identifier.</value>
        [WritableValue]
        [PropertyHiddenByValue("StaticInput", true, false)]
        [PropertyClassification(3, "Chat Id", new[] { "Chat" })]
        [EntityPickerEditor("TorveNor.ServiceLayer.Services.Folder.Folder", "TorveNor.ServiceLayer.Services.Chat.ChatData",  null, "Chat", true, true, true)]
        public string StaticChatId
        {
            // Used only when StaticInput is on; otherwise the chat id is taken from
            // ChatIdVariableName.
            get { return staticChatId; }
            set
            {
                staticChatId = value;
                OnPropertyChanged("StaticChatId");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether static input is used.
        /// </summary>
        /// <value><c>true</c> if static input; otherwise, <c>false</c>.</value>
        [PropertyClassification(1, "Static Input", new[] { "Chat" })]
        [WritableValue]
        public bool StaticInput 
        {
            get { return staticInput; }
            set
            {
                // Switching this toggles which of the two chat id fields is shown.
                staticInput = value;
                OnPropertyChanged("StaticInput");
            }
        }

        private string staticChatId;

        private bool staticInput;

        
    }
}
