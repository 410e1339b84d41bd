// Stand-in for the platform's folder view (a folder with its pages, parents and actions): not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class FolderViewData
    {
        public string FolderId { get; set; }
        public string FolderName { get; set; }
        public bool ShowInTree { get; set; }
        public string DefaultPageName { get; set; }
        public ViewPageData[] Pages { get; set; }
        public ParentFolderData[] Parents { get; set; }
        public TorveNor.ServiceLayer.Actions.ActionHeader[] ActionHeaders { get; set; }
        public TorveNor.ServiceLayer.Services.ContextData.DataPair[] FolderData { get; set; }
        public SubFolderViewData[] SubFolders { get; set; }
    }
}
