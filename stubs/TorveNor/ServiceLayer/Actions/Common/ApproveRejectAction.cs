// Stand-in for the platform framework's approve-or-reject action: not the maker's code.
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class ApproveRejectAction : BaseActionType
    {
        public string Title { get; set; }
        public string Label { get; set; }
        public string ApproveButtonLabel { get; set; }
        public string RejectButtonLabel { get; set; }
        public bool AskForNotes { get; set; }
        public bool RequireApproveNotes { get; set; }
        public bool RequireRejectNotes { get; set; }
    }
}
