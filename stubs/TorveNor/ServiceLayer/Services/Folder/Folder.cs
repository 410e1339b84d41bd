// Stand-in for the platform's folder data type: not the maker's code. Rows of the table "folders"
// of TorveNor.StandIn.PlatformStore; EntityFolderID names the parent folder, none for a root folder.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class Folder
    {
        public string FolderID { get; set; }
        public string EntityName { get; set; }
        public string EntityFolderID { get; set; }
        public string FullPath { get; set; }
        public int NestingLevel { get; set; }
        public bool HasSubFolders { get; set; }
        public bool ShowInTree { get; set; } = true;
        public SubMenuBehavior SubMenuBehavior { get; set; }
        public string SubMenuGroupName { get; set; }
        public string DefaultPageName { get; set; }
        public TorveNor.ServiceLayer.Services.ContextData.DataPair[] FolderData { get; set; }
        public ViewPageData[] Pages { get; set; }
        public string FolderBehaviorType { get; set; }
    }
}
