// Stand-in for the platform's folder data type: not the maker's code. Rows of the table "folders"
// of TorveNor.StandIn.PlatformStore; a root folder has no parent.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class Folder
    {
        public string FolderID { get; set; }
        public string EntityName { get; set; }
        public string ParentFolderID { get; set; }
        public string FolderBehaviorType { get; set; }
    }
}
