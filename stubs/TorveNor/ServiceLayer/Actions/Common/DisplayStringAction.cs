// Stand-in for the platform framework's action that shows a text: not the maker's code.
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class DisplayStringAction : BaseActionType
    {
        public string Text { get; set; }
    }
}
