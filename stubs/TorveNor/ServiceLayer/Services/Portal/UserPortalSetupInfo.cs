// Stand-in for the platform's portal set-up of a user: not the maker's code.
using TorveNor.ServiceLayer.Services.Folder;
namespace TorveNor.ServiceLayer.Services.Portal
{
    public partial class UserPortalSetupInfo
    {
        public PortalSettings Settings { get; set; }
        public Services.Folder.Folder HomeFolder { get; set; }
        public bool HomeFolderHasChildren { get; set; }
        public Services.Folder.Folder ApplicationStoreFolder { get; set; }
        public bool ApplicationStoreFolderHasChildren { get; set; }
        public bool ShowApplicationStore { get; set; }
        public bool ShowApplicationStoreInRoot { get; set; }
        public FolderForTree[] RootFolders { get; set; }
        public string DefaultFolderID { get; set; }
    }
}
