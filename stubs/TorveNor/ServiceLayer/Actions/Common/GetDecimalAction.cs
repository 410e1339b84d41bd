// Stand-in for the platform framework's action asking for a decimal number: not the maker's code.
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class GetDecimalAction : BaseGetDataAction<decimal>
    {
    }
}
