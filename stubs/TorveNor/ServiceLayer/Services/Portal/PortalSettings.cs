// Stand-in for the platform's portal settings (the single row of the stand-in store's "portalsettings" table): not the maker's code.
namespace TorveNor.ServiceLayer.Services.Portal
{
    public partial class PortalSettings
    {
        public string Theme { get; set; }
        public byte[] Logo { get; set; }
        public bool EnableGuestAccount { get; set; }
        public bool ShowHomeFolder { get; set; } = true;
        public bool ShowSpinnerForFlowRuntime { get; set; }
        public bool ShowDeveloperLevelErrors { get; set; }
        public string HomeFolderID { get; set; }
        public string ApplicationStoreFolderID { get; set; }
        public bool ShowApplicationStore { get; set; }
        public bool ShowApplicationStoreInRoot { get; set; }
        public string DefaultFolderID { get; set; }
    }
}
