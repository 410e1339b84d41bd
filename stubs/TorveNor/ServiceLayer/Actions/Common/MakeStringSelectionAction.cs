// Stand-in for the platform framework's selection action over strings: not the maker's code.
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class MakeStringSelectionAction : MakeSelectionAction
    {
    }
}
