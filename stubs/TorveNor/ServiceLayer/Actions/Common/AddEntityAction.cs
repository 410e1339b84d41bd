// Stand-in for the platform framework's action that adds an entity to a folder: not the maker's
// code.
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class AddEntityAction : BaseActionType
    {
    }
}
