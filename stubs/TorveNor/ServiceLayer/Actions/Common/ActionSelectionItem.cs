// Stand-in for the platform framework's choice of a selection action: not the maker's code.
namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class ActionSelectionItem
    {
        public string Id { get; set; }
        public string DisplayText { get; set; }
    }
}
