// Stand-in for the platform framework's action that shows what a method of the entity returns: not
// the maker's code.
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class DisplayMethodReturnAction : BaseActionType
    {
    }
}
