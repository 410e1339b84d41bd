// Stand-in for the platform's instruction to show a form of a running flow: not the maker's code.
using TorveNor.ServiceLayer.Services.ContextData;
namespace TorveNor.Design.Flow.Service.Execution
{
    public partial class BaseFormInSessionInstruction : FlowExecutionStateInstruction
    {
        public string StepTrackingId { get; set; }
        public string FormID { get; set; }
        public string FormTitle { get; set; }
        public bool OverrideFormTitle { get; set; }
        public DataPair[] FormData { get; set; }
        public string MessageIfFormOrFlowIsNotCurrent { get; set; }
        public bool DoNotAllowResize { get; set; }
        public bool OwnWindowSetSizeOnlyIfNotSpecified { get; set; }
        public string SizeTypeInOwnWindow { get; set; }
        public int OwnWindowWidth { get; set; }
        public int OwnWindowHeight { get; set; }
        public bool SubDialogSetSizeOnlyIfNotSpecified { get; set; }
        public string SizeTypeInSubDialog { get; set; }
        public string SubDialogPositionType { get; set; }
        public int SubDialogWidth { get; set; }
        public int SubDialogHeight { get; set; }
    }
}
