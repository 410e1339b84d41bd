// Stand-in for the platform framework's selection action whose choices are searched: not the
// maker's code.
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class MakeSelectionSearchAction : MakeSelectionAction
    {
    }
}
