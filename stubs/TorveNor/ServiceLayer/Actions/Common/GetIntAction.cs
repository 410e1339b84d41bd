// Stand-in for the platform framework's action asking for a whole number: not the maker's code.
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class GetIntAction : BaseGetDataAction<int>
    {
    }
}
