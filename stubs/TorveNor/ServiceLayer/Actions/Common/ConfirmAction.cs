// Stand-in for the platform framework's confirm action: not the maker's code.
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class ConfirmAction : BaseActionType
    {
        public string Title { get; set; }
        public string Label { get; set; }
        public string ConfirmButtonLabel { get; set; }
        public string NonConfirmButtonLabel { get; set; }
    }
}
