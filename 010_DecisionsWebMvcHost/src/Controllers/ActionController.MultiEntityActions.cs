/*
 * Serves controller actions that open property grid editors for report runtime filters and
 * wizards, apply one action to many entities at once, and show dimension and system-information
 * views. The filter actions ask the report view service for a runtime edit context, register an
 * editor for it with the context provider service, and render that editor's snapshot in the shared
 * property grid partial view. The multi-entity actions deserialize a JSON array of EntityAction
 * and hand it to CommonActionService with the current user context. They then return an empty
 * result. The wizard actions share the current page number through TempData keyed by editor ID, so
 * the page-number reader and the stepping action must use the same key.
 */
using System;
using System.Web;
using Decisions.Web.Security;
using System.Web.Mvc;
using Welnotec.Components.Page;
using System.Web.Script.Serialization;
using Decisions.Web.Mvc.Host.Models.PropertyGrid;
using TorveNor.Design.Properties;
using Decisions.Web.MVC.Host.Controllers;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.Design.Report.Service;
using TorveNor.Design.Report.Service.Comunication;

namespace Decisions.Web.Mvc.Host.Controllers
{
    public partial class ActionController : Controller
    {
       #region PropertyGrid and Report RTE Actions

        /// <summary>
        /// Returns null when no context ID is given or when the report service builds no edit
        /// context; otherwise the view gets an element name suffixed with instanceId, so instanceId
        /// "7" yields "LoadReportRTEOpenClose_7".
        /// </summary>
        public ActionResult ShowRTEFilters(string contextID, string instanceId, string ShowRTEFilter)
        {
            string contextId = string.Empty;

            // Get the current user context.
            var userContext = ((DecisionsIdentity)User.Identity).UserContext;


            // Check context ID.
            if (contextID != null)
            {
                var reportViewClient = new TorveNor.Design.Report.Service.ReportViewServiceClient();
                var contextProviderClient = new TorveNor.Design.Properties.ContextProviderServiceClient();

                // The runtime edit context must exist before an editor can be registered against
                // it, and from then on the editor ID, not the context ID, is what the snapshot
                // call and the grid model use.
                contextId = reportViewClient.BuildRuntimeEditContext(userContext, contextID);

                if (contextId == null)
                {
                    return null;
                }

                string editorId = contextProviderClient.RegisterEditor(userContext, contextId);
                var node = contextProviderClient.GetSnapshot(userContext, editorId);

                // Generate the grid model to return.
                var viewModel = new Decisions.Web.Mvc.Host.Models.PropertyGrid.ContextProviderNodeModel { EditingContextID = editorId, ContextProviderNode = node };

                ViewData["LoadReportRTEOpenClose"] = "LoadReportRTEOpenClose_" + instanceId;
                ViewData["ShowRTEFilter"] = ShowRTEFilter;
                ViewBag.IsMobileRequest = isMobileRequest;

                return PartialView("PropertyGrid/PropertyGridView", viewModel);
            }
            return null;

        }
        /// <summary>
        /// Follows the same steps as ShowRTEFilters and also passes the advanced dialog's callback
        /// name to the view through ViewData; it returns null only when reportContextId is null.
        /// </summary>
        public ActionResult ShowfiltersRTE(string reportContextId, string instanceId, string ShowRTEFilter, string callbackOfAdvancedDialog)
        {
            var cfg = new ReportViewConfiguration();

            // Get the current user context.
            var userContext = ((DecisionsIdentity)User.Identity).UserContext;
            
            string contextId = string.Empty;
            var reportViewClient = new ReportViewServiceClient();
            var reportContext = new ReportViewContext();

            // Check context ID.
            if (reportContextId != null)
            {
                var reportViewClient2 = new ReportViewServiceClient();
                var contextProviderClient = new ContextProviderServiceClient();

                contextId = reportViewClient2.BuildRuntimeEditContext(userContext, reportContextId);
                

                string editorId = contextProviderClient.RegisterEditor(userContext, contextId);
                var node = contextProviderClient.GetSnapshot(userContext, editorId);

                // Generate the grid model to return.

                var viewModel = new ContextProviderNodeModel { EditingContextID = editorId, ContextProviderNode = node };

                ViewData["CallbackOfAdvancedDialog"] = callbackOfAdvancedDialog;
                ViewData["LoadReportRTEOpenClose"] = "LoadReportRTEOpenClose_" + instanceId;
                ViewData["ShowRTEFilter"] = ShowRTEFilter;

                ViewBag.IsMobileRequest = isMobileRequest;
                
                return PartialView("propertygrid/propertygridview", viewModel);
            }
            return null;
                                         
        }
        #endregion
        /// <summary>
        /// Expects entityInfo to be a JSON array of EntityAction objects, and a null or empty
        /// string throws ArgumentNullException before anything reaches the service.
        /// </summary>
        public ActionResult ProcessMultiConfirmAction(string entityInfo)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();

            if (String.IsNullOrEmpty(entityInfo))
                throw new ArgumentNullException("entityInfo");

            // JavaScriptSerializer maps JSON property names onto EntityAction's public members,
            // and malformed JSON throws here, before the service is called.
            EntityAction[] actions = serializer.Deserialize<EntityAction[]>(entityInfo);
            CommonActionService.ProcessMultiConfirmAction(UserContextHolder.GetCurrentUserContext(), actions);
            return new EmptyResult();
        }
        /// <summary>
        /// Works like ProcessMultiConfirmAction and passes the caller's notes unchanged to the
        /// approve call; notes may be null or empty, because only entityInfo is checked.
        /// </summary>
        public ActionResult ProcessMultiApproveAction(string entityInfo, string notes)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();

            if (String.IsNullOrEmpty(entityInfo))
                throw new ArgumentNullException("entityInfo");

            EntityAction[] actions = serializer.Deserialize<EntityAction[]>(entityInfo);
            CommonActionService.ProcessMultiApproveAction(UserContextHolder.GetCurrentUserContext(), actions, notes);
            return new EmptyResult();
        }
        /// <summary>
        /// Mirrors ProcessMultiApproveAction but sends the batch and the notes to the reject call.
        /// </summary>
        public ActionResult ProcessMultiRejectAction(string entityInfo, string notes)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();

            if (String.IsNullOrEmpty(entityInfo))
                throw new ArgumentNullException("entityInfo");

            EntityAction[] actions = serializer.Deserialize<EntityAction[]>(entityInfo);
            CommonActionService.ProcessMultiRejectAction(UserContextHolder.GetCurrentUserContext(), actions, notes);
            return new EmptyResult();
        }
        /// <summary>
        /// Uses the same validation and deserialization as the confirm action, then routes the
        /// batch to the service's confirm-and-go-to-folder call.
        /// </summary>
        public ActionResult ProcessMultiConfirmGoToFolderAction(string entityInfo)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();

            if (String.IsNullOrEmpty(entityInfo))
                throw new ArgumentNullException("entityInfo");

            EntityAction[] actions = serializer.Deserialize<EntityAction[]>(entityInfo);
            CommonActionService.ProcessMultiConfirmGoToFolderAction(UserContextHolder.GetCurrentUserContext(), actions);
            return new EmptyResult();
        }
        /// <summary>
        /// Sends the deserialized batch to the service's delete call, with the same empty-input
        /// check and JSON rules.
        /// </summary>
        public ActionResult DeleteMultiEntityAction(string entityInfo)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();

            if (String.IsNullOrEmpty(entityInfo))
                throw new ArgumentNullException("entityInfo");

            EntityAction[] actions = serializer.Deserialize<EntityAction[]>(entityInfo);
            CommonActionService.DeleteMultiEntityAction(UserContextHolder.GetCurrentUserContext(), actions);
            return new EmptyResult();
        }
        /// <summary>
        /// Both inputs are required, and answer is parsed as a 32-bit integer before the JSON is
        /// read: "3" becomes 3, "abc" throws FormatException and "3000000000" throws
        /// OverflowException, with nothing sent to the service in either failing case.
        /// </summary>
        public ActionResult ProcessMultiIntAction(string entityInfo, string answer)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();

            if (String.IsNullOrEmpty(entityInfo))
                throw new ArgumentNullException("entityInfo");
            if (String.IsNullOrEmpty(answer))
                throw new ArgumentNullException("answer");

            int intAnswer = Convert.ToInt32(answer);
            EntityAction[] actions = serializer.Deserialize<EntityAction[]>(entityInfo);
            CommonActionService.ProcessMultiIntAction(UserContextHolder.GetCurrentUserContext(), actions, intAnswer);
            return new EmptyResult();
        }

        /// <summary>
        /// Steps a wizard through property grid pages. TempData[EditorId] holds the current page
        /// number and TempData[ComponentId] holds the model, the editor's snapshot until one is kept
        /// there. Both are written back because TempData entries are removed after being read in a
        /// request.
        /// </summary>
        public ActionResult GetWizardPropertyGridData(string EditorId, string ComponentId, string ButtonName)
        {
            ContextProviderNodeModel viewModel = new ContextProviderNodeModel();
            // Reuses the model kept in TempData under ComponentId and fetches a fresh snapshot for
            // EditorId only when none is stored, so later Next and Prev clicks render the stored
            // model rather than a new snapshot.
            viewModel = (ContextProviderNodeModel)TempData[ComponentId] ?? new ContextProviderNodeModel { EditingContextID = EditorId, ContextProviderNode = new ContextProviderServiceClient().GetSnapshot(UserContextHolder.GetCurrentUserContext(), EditorId) };
            TempData[ComponentId] = viewModel;
            TempData["EditorID"] = EditorId;
            string ContextEditorID = String.Empty;
            // Convert.ToInt16 turns a missing entry into 0 and also parses the string form written
            // by GetWizardPropertyGridNodeNumber, so the first click starts from page 0.
            int viewModelPropNodeNumber = Convert.ToInt16(TempData[EditorId]);
            // ButtonName is compared case-sensitively and must not be null. Next from page 2
            // stores 3, and a stored negative number skips both branches.
            if (ButtonName.Equals("Next"))
            {
                if (viewModelPropNodeNumber >= 0)
                {
                    ContextEditorID = Convert.ToString(viewModelPropNodeNumber + 1) + "_" + EditorId;
                    TempData[EditorId] = viewModelPropNodeNumber + 1;
                }
            }
            if (ButtonName.Equals("Prev"))
            {
                if (viewModelPropNodeNumber >= 0)
                {
                    ContextEditorID = Convert.ToString(Convert.ToInt16(TempData[EditorId]) - 1) + "_" + EditorId;
                    // Prev clamps at zero: from page 2 it stores 1, and from page 0 it stores 0
                    // again, so this path never stores a page below zero.
                    if (viewModelPropNodeNumber >= 1)
                        TempData[EditorId] = viewModelPropNodeNumber - 1;
                    else
                        TempData[EditorId] = 0;
                }
            }

            ViewBag.IsMobileRequest = isMobileRequest;

            return PartialView("PropertyGrid/PropertyGridView", viewModel);
        }

        /// <summary>
        /// Reading TempData marks the entry for removal, so the value is written back to keep it
        /// for the next wizard request; it is stored as a string, and a missing entry comes back as
        /// an empty string.
        /// </summary>
        public string GetWizardPropertyGridNodeNumber(string EditorId)
        {
            string viewModelPropNodeNumber = Convert.ToString(TempData[EditorId]);
            TempData[EditorId] = viewModelPropNodeNumber;
            return viewModelPropNodeNumber;
        }

        /// <summary>
        /// Evaluated once, when the controller instance is created, and passed through ViewBag to
        /// each property grid and wizard view in this file.
        /// </summary>
        private readonly bool isMobileRequest = HomeController.IsMobileRequest();

        /// <summary>
        /// A null editorId yields empty content instead of a view; otherwise height is converted
        /// with the current culture, where null gives 0 and non-numeric text throws
        /// FormatException.
        /// </summary>
        public ActionResult AddEditDimension(string componentId, string editorId, string height)
        {
            if (null == editorId)
            {
                return Content("");
            }
            else
            {
                var contextProviderClient = new TorveNor.Design.Properties.ContextProviderServiceClient();
                var userContext = ((DecisionsIdentity)User.Identity).UserContext;

                var node = contextProviderClient.GetSnapshot(userContext, editorId);

                var viewModel = new ContextProviderNodeModel { EditingContextID = editorId, ContextProviderNode = node };

                ViewBag.componentId = componentId;
                ViewBag.Height = Convert.ToDouble(height);

                // Renders a full view rather than a partial, unlike the property grid actions
                // above.
                return View("AddAndEditDimensionHandler", viewModel);  
            }
        }
        /// <summary>
        /// Wraps a new SystemInformationPart with the current user context and sets
        /// IsSystemInformationPopup for the shared part view.
        /// </summary>
        public ActionResult SystemInformation()
        {
            var systemInfoViewData = new TypedSilverlightComponentModel<SystemInformationPart>( new SystemInformationPart(), null);
            systemInfoViewData.UserContext = UserContextHolder.GetCurrentUserContext();
            ViewBag.IsSystemInformationPopup = true;
            return PartialView("~/Areas/HtmlPage/Views/Page/SystemInformationPartView.cshtml", systemInfoViewData); 

        }

    }
}
