// Stand-in for the platform's page of a folder: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class ViewPageData
    {
        public string ViewPageName { get; set; }
        public string PageId { get; set; }
    }
}
