// Stand-in for the platform's page of a folder that a stored page definition draws: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class SilverlightPortalPage : ViewPageData
    {
        public int Order { get; set; }
        public string ConfigurationStorageID { get; set; }
    }
}
