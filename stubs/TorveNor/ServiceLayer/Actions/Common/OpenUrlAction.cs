// Stand-in for the platform framework's open-url action: not the maker's code.
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class OpenUrlAction : BaseActionType
    {
        public string Url { get; set; }
    }
}
