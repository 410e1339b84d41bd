// Stand-in for the platform's portal-settings service client: not the maker's code. Answers from
// the single-row table "htmlportalsettings" of TorveNor.StandIn.PlatformStore.
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.Portal
{
    public partial class HTMLPortalSettings
    {
        public bool EnableHtmlPortal { get; set; }
        public bool PreferHtmlPortal { get; set; }
    }

    public partial class PortalSettingsServiceClient
    {
        public HTMLPortalSettings GetHtmlPortalSettings()
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Single<HTMLPortalSettings>("htmlportalsettings");
        }
    }
}
