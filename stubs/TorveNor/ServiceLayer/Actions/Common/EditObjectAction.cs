// Stand-in for the platform framework's edit-object action: not the maker's code.
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class EditObjectAction : BaseActionType
    {
    }
}
