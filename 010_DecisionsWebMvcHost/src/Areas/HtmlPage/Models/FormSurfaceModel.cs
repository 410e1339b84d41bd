/*
 * Groups two tracking id strings, one for a flow and one for a flow step, with a
 * FlowExecutionStateInstruction in a single sealed object. The properties are plain get/set over
 * private fields with no validation, so any of them may be null.
 */
using TorveNor.Design.Flow.Service.Execution;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
    public sealed class FormSurfaceModel
    {
        private string flowTrackingId;
        private string flowStepTrackingId;
        private FlowExecutionStateInstruction instruction;

        public string FlowTrackingId
        {
            get
            {
                return this.flowTrackingId;
            }
            set
            {
                this.flowTrackingId = value;
            }
        }
        public string FlowStepTrackingId
        {
            get
            {
                return this.flowStepTrackingId;
            }
            set
            {
                this.flowStepTrackingId = value;
            }
        }
        public FlowExecutionStateInstruction Instruction
        {
            get
            {
                return this.instruction;
            }
            set
            {
                this.instruction = value;
            }
        }
    }
}
