// Stand-in for the platform framework's edit-list action: not the maker's code.
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class EditListAction : BaseActionType
    {
        public string[] CurrentList { get; set; }
    }
}
