// Stand-in for the platform framework's action run with no input: not the maker's code.
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class SimpleAction : BaseActionType
    {
    }
}
