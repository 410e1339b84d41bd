// Stand-in for the platform's portal-settings service client: not the maker's code. Answers from
// the single-row tables "htmlportalsettings" and "portalsettings" of TorveNor.StandIn.PlatformStore;
// a user's portal set-up is made of the portal settings and the folders of the "folders" table.
using System.Linq;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.Portal
{
    public partial class HTMLPortalSettings
    {
        public bool EnableHtmlPortal { get; set; }
        public bool PreferHtmlPortal { get; set; }
        public string HtmlPageNamePrefix { get; set; }
        public string HtmlPageNameSuffix { get; set; }
        public bool ShowSilverLight { get; set; }
        public bool ShowSilverlightActions { get; set; }
        public bool ShowSilverlightPageOptionsAlways { get; set; }
        public string SilverlightPageNamePrefix { get; set; }
        public string SilverlightPageNameSuffix { get; set; }
    }

    public partial class PortalSettingsServiceClient
    {
        public HTMLPortalSettings GetHtmlPortalSettings()
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Single<HTMLPortalSettings>("htmlportalsettings");
        }

        public PortalSettings GetPortalSettings()
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Single<PortalSettings>("portalsettings");
        }

        public string GetDefaultTheme()
        {
            return GetPortalSettings().Theme;
        }

        public UserPortalSetupInfo GetPortalSetupInfo(AbstractUserContext userContext)
        {
            lock (PlatformStore.Sync)
            {
                PortalSettings settings = GetPortalSettings();
                var folders = new FolderServiceClient();
                Services.Folder.Folder home = settings.HomeFolderID == null ? null : folders.GetByID(userContext, settings.HomeFolderID);
                Services.Folder.Folder store = settings.ApplicationStoreFolderID == null ? null : folders.GetByID(userContext, settings.ApplicationStoreFolderID);
                return new UserPortalSetupInfo
                {
                    Settings = settings,
                    HomeFolder = home,
                    HomeFolderHasChildren = home != null && folders.GetSubFoldersForTree(userContext, home.FolderID).Length > 0,
                    ApplicationStoreFolder = store,
                    ApplicationStoreFolderHasChildren = store != null && folders.GetSubFoldersForTree(userContext, store.FolderID).Length > 0,
                    ShowApplicationStore = settings.ShowApplicationStore,
                    ShowApplicationStoreInRoot = settings.ShowApplicationStoreInRoot,
                    RootFolders = folders.GetMyRootFoldersForTree(userContext).Where(f => f.Folder != home && f.Folder != store).ToArray(),
                    DefaultFolderID = settings.DefaultFolderID
                };
            }
        }

        public void SetDefaultEmailAddress(AbstractUserContext userContext, string emailAddress)
        {
            lock (PlatformStore.Sync)
            {
                Authentication.AccountIDFor(userContext);
                PlatformStore.Single<PortalSettings>("portalsettings").DefaultEmailAddress = emailAddress;
                PlatformStore.Save("portalsettings");
            }
        }
    }
}
