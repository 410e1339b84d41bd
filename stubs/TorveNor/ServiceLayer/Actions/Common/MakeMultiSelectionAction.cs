// Stand-in for the platform framework's multiple-selection action: not the maker's code.
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class MakeMultiSelectionAction : BaseActionType
    {
        public ActionSelectionItem[] Choices { get; set; }
        public string[] CurrentSelection { get; set; }
    }
}
