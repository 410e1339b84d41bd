// Stand-in for the platform framework's SilverlightPortalPage: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class SilverlightPortalPage
    {
    }
}
