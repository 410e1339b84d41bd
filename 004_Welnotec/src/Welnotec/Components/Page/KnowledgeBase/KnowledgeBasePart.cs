/*
 * Knowledge base page part with two default-folder settings: SetCurrentFolder, which starts true,
 * and FolderID, chosen with a folder picker and shown or hidden according to SetCurrentFolder.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor;


namespace Welnotec.Components.Page.KnowledgeBase
{
    public class KnowledgeBasePart : SilverPart
    {
        private bool setCurrentFolder = true;
        [WritableValue]
        [PropertyClassification(new string[] { "Default Folder" }, "Set Current Folder", 0)]
        public bool SetCurrentFolder
        {
            get { return setCurrentFolder; }
            set
            {
                setCurrentFolder = value;
                OnPropertyChanged("SetCurrentFolder");
            }
        }

        private string folderId;
        [WritableValue]
        [FolderPickerEditor]
        [PropertyClassification(new string[] { "Default Folder" }, "Select Default Folder", 1)]
        [BooleanPropertyHidden("SetCurrentFolder")]
        public string FolderID
        {
            // An unset id reads as "SYSTEM/KNOWLEDGE BASE"; an empty string is returned as it is,
            // since only null falls back.
            get { return folderId != null ? folderId : "SYSTEM/KNOWLEDGE BASE"; }
            set
            {
                folderId = value;
                OnPropertyChanged("FolderID");
            }
        }
    }
}
