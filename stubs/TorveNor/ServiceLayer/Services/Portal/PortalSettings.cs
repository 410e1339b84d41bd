// Stand-in for the platform's portal settings: not the maker's code. The single row of the table
// "portalsettings" of TorveNor.StandIn.PlatformStore.
namespace TorveNor.ServiceLayer.Services.Portal
{
    public partial class PortalSettings
    {
        public string DefaultEmailAddress { get; set; }
    }
}
