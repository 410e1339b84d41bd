// Stand-in for the platform's portal-settings service client: not the maker's code. Answers from
// the single-row tables "htmlportalsettings" and "portalsettings" of TorveNor.StandIn.PlatformStore.
using TorveNor.ServiceLayer.Utilities;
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
