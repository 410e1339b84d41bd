// Stand-in for the platform framework's single-selection action: not the maker's code.
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class MakeSelectionAction : BaseActionType
    {
        public ActionSelectionItem[] Choices { get; set; }
        public string CurrentSelection { get; set; }
    }
}
