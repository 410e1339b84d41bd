// Stand-in for the platform framework's action that picks an entity by searching the folders: not
// the maker's code.
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Services.Folder;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class FolderEntityBrowseSearchAction : BaseActionType
    {
        public FolderEntityData EntityData { get; set; }
    }
}
