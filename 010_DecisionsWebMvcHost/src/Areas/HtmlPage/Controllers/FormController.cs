namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    using System.Web;
    using System.Web.Mvc;

    using TorveNor.Design.Flow.Mapping;
    using TorveNor.ServiceLayer;
    using TorveNor.ServiceLayer.Services.ConfigurationStorage;
    using TorveNor.ServiceLayer.Services.ContextData;
    using TorveNor.ServiceLayer.Services.EmailSend;

    using Silverlight.UI.Extensions;

    using TorveNor.Design.Flow;
    using TorveNor.Design;
    using TorveNor.Design.Form;
    using TorveNor.Design.Flow.Service.Execution;
    using TorveNor.ServiceLayer.Services.Interfaces;
    using TorveNor.ServiceLayer.StepTypes.Inbound.StartFromWebServiceMethod;

    using Silverlight.UI.Forms;
    using Security;

    using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;

    using Newtonsoft.Json;

    using Decisions.Web.Mvc.Host.Controllers;
    using TorveNor.ServiceLayer.Services.ConfigurationStorage.Attributes.DataReference;
    using TorveNor.ServiceLayer.Services.Folder.FolderUserActions;
    using TorveNor.ServiceLayer.Services.Folder;
    using TorveNor.Design.ConfigurationStorage.Attributes;
    using TorveNor.RequestObjects.Folder;
    using FormCustomRuleInput = Silverlight.UI.Forms.FormCustomRuleInput;
    using FormVisibilityRule = Silverlight.UI.Forms.FormVisibilityRule;

    public partial class FormController : Controller
    {
        public const string GO_BACK_PATH = "GO_TO_PRIOR_STEP";

        public ActionResult ExecuteRunFlowAction(string ElementId)
        {
            FlowExecutionServiceClient flowClient = new FlowExecutionServiceClient();
            FlowExecutionStateInstruction instruction = flowClient.StartFlow(UserContextHolder.GetCurrentUserContext(), ElementId);
            return DisplayFlowInstruction(instruction);
        }

        public ActionResult ExecuteOpenFlowInNewWindowAction(OpenFlowInNewWindowAction action, string flowId)
        {
            FlowExecutionServiceClient flowClient = new FlowExecutionServiceClient();
            FlowExecutionStateInstruction instruction = flowClient.StartFlow(UserContextHolder.GetCurrentUserContext(), flowId);
            return DisplayFlowInstruction(instruction);
        }

        public ActionResult ExecuteRunFlowWithFormAction(RunFlowWithFormAction flowAction, string flowId)
        {
            RunFlowWithFormInstruction instruction = flowAction.Intruction;

            FormServiceClient formClient = new FormServiceClient();
            DataPair[] formData = null;
            try
            {
                formData = formClient.GetFormData(UserContextHolder.GetCurrentUserContext(), instruction.FlowTrackingId, instruction.StepTrackingId);
            }
            catch
            {
                if (instruction is BaseFormInSessionInstruction && !string.IsNullOrWhiteSpace(instruction.MessageIfFormOrFlowIsNotCurrent))
                    return null;
                else
                    throw;
            }

            NextFormInSessionInstruction nextInstruction = new NextFormInSessionInstruction()
            {
                FlowTrackingId = instruction.FlowTrackingId,
                StepTrackingId = instruction.StepTrackingId,
                FormID = instruction.FormID,
                FormData = formData,
                OwnWindowSetSizeOnlyIfNotSpecified = instruction.OwnWindowSetSizeOnlyIfNotSpecified,
                SizeTypeInOwnWindow = instruction.SizeTypeInOwnWindow,
                OwnWindowWidth = instruction.OwnWindowWidth,
                OwnWindowHeight = instruction.OwnWindowHeight,
                FormTitle = instruction.FormTitle,
                OverrideFormTitle = instruction.OverrideFormTitle,
                SubDialogSetSizeOnlyIfNotSpecified = instruction.SubDialogSetSizeOnlyIfNotSpecified,
                SizeTypeInSubDialog = instruction.SizeTypeInSubDialog,
                SubDialogWidth = instruction.SubDialogWidth,
                SubDialogHeight = instruction.SubDialogHeight,
                DoNotAllowResize = instruction.DoNotAllowResize
            };

            return DisplayFlowInstruction(nextInstruction);
        }




        public ActionResult ExecuteRunFolderFlowAction(RunFolderFlowAction action, string flowId, DataPair[] dataPair)
        {
            FlowExecutionServiceClient flowClient = new FlowExecutionServiceClient();
            FlowExecutionStateInstruction instruction = flowClient.StartFlowWithPositionalData(UserContextHolder.GetCurrentUserContext(), flowId, dataPair);
            return DisplayFlowInstruction(instruction);
        }


        public ActionResult FillAssignment(string formId)
        {
            var model = new FormSurfaceModel();
            FlowExecutionServiceClient client = new FlowExecutionServiceClient();
            FlowExecutionStateInstruction instruction = client.StartFlow(UserContextHolder.GetCurrentUserContext(), formId);
            if (instruction is SuggestNextFormInSessionInstruction)
            {
                SuggestNextFormInSessionInstruction formInstruction = (SuggestNextFormInSessionInstruction)instruction;

                FormServiceClient formClient = new FormServiceClient();
                DataPair[] formdata = formClient.GetFormData(UserContextHolder.GetCurrentUserContext(), formInstruction.FlowTrackingId, formInstruction.StepTrackingId);

                NextFormInSessionInstruction nextInstruction = new NextFormInSessionInstruction()
                {
                    FlowTrackingId = formInstruction.FlowTrackingId,
                    StepTrackingId = formInstruction.StepTrackingId,
                    FormID = formInstruction.FormID,
                    SubDialogHeight = formInstruction.SubDialogHeight,
                    SubDialogWidth = formInstruction.SubDialogWidth,
                    SubDialogPositionType = formInstruction.SubDialogPositionType,
                    SizeTypeInSubDialog = formInstruction.SizeTypeInSubDialog,
                    SizeTypeInOwnWindow = formInstruction.SizeTypeInOwnWindow,
                    OwnWindowHeight = formInstruction.OwnWindowHeight,
                    OwnWindowWidth = formInstruction.OwnWindowWidth,
                    DoNotAllowResize = formInstruction.DoNotAllowResize,
                    SubDialogSetSizeOnlyIfNotSpecified = formInstruction.SubDialogSetSizeOnlyIfNotSpecified,
                    FormData = formdata

                };
                return DisplayFlowInstruction(nextInstruction);

            }
            else return null;
        }



    }
}
