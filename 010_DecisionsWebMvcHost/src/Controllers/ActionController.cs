/*
 * Renders the partial views that run entity actions and flows, edit property-grid nodes and
 * describe services. Most actions URL-decode their string arguments and build a model through a
 * service client. They pass flags such as the mobile-request setting to the view through ViewBag
 * or ViewData. Action views are chosen by handler name, and when no view engine can find that
 * name, a generic unknown-handler view is rendered instead. The two static service clients are
 * created lazily and then shared by every request in the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Decisions.Web.Mvc.Host.Models;
using TorveNor.Design.Flow.Service.Execution;
using Decisions.Web.Mvc.Host.Models.PropertyGrid;
using Decisions.Web.Security;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.FileReference;
using TorveNor.Design.Flow.Service;
using Decisions.Web.Mvc.Host.Models.ActionView;
using Newtonsoft.Json;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using TorveNor.ServiceLayer.Utilities;
using System.Web.Script.Serialization;
using System.Security.Claims;
using System.Security.Principal;
using System.Web.Security;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.SavedSearch;

namespace Decisions.Web.Mvc.Host.Controllers
{
    public partial class ActionController : Controller
    {
        private const string XML_OUTPUT = "XML";
        private const string JSON_OUTPUT = "JSON";

        /// <summary>
        /// Created on first access through CommonActionService and reused afterwards, because the
        /// field is static rather than per controller instance.
        /// </summary>
        private static CommonActionServiceClient commonActionService;
        public static CommonActionServiceClient CommonActionService
        {
            get { return commonActionService ?? (commonActionService = new CommonActionServiceClient()); }
        }

        /// <summary>
        /// Same lazy pattern as the common action client: one instance, created when
        /// FileReferenceService is first read.
        /// </summary>
        private static FileReferenceServiceClient _fileReferenceServiceClient;
        public static FileReferenceServiceClient FileReferenceService
        {
            get { return _fileReferenceServiceClient ?? (_fileReferenceServiceClient = new FileReferenceServiceClient()); }
        }

        public ActionResult RunActionMobile(ActionDetailsModel model)
        {
            ViewBag.IsMobileRequest = isMobileRequest;
            // A missing title becomes an empty string before decoding, so the view always receives
            // a non-null title.
            model.Title = HttpUtility.UrlDecode(model.Title ?? string.Empty);
            return PartialView(model);
        }

        public ActionResult RunAction(string actionUniqueId, string entityId, string folderId = null, string navigationBehavior = "Default")
        {
            actionUniqueId = HttpUtility.UrlDecode(actionUniqueId);
            entityId = HttpUtility.UrlDecode(entityId);

            // The checks run after decoding, so an argument that decodes to an empty string is
            // rejected as well.
            if (string.IsNullOrEmpty(actionUniqueId))
                throw new ArgumentNullException("actionUniqueId");

            if (string.IsNullOrEmpty(entityId))
                throw new ArgumentNullException("entityId");

            var model = new MvcExecuteActionModel(actionUniqueId, entityId);
            // An explicit handler name on the action type wins; otherwise the name is the action
            // type's class name plus "Handler", so a type named FooAction maps to the view
            // "FooActionHandler".
            string viewName = model.BaseActionType.MvcActionHandler != null && !string.IsNullOrEmpty(model.BaseActionType.MvcActionHandler.HandlerName) ? model.BaseActionType.MvcActionHandler.HandlerName : string.Format("{0}Handler", model.BaseActionType.GetType().Name);

            ViewBag.EntityID = entityId;
            ViewBag.NavigationBehavior = navigationBehavior;
            // Takes the third '|'-separated segment. For the id RunFlow builds, "E|!~|X|!~|...",
            // the split gives "E", "!~", "X", ..., so the view receives X. An id with fewer than
            // three segments throws here.
            ViewBag.actionUniqueId = actionUniqueId.Split('|')[2];
            ViewBag.IsMobileRequest = isMobileRequest;
            if(IsViewAvailable(viewName))
                return PartialView(viewName, model);
            else
                return PartialView("UnkownActionHandler", model);
        }

        public ActionResult RunGroupAction(string actionUniqueId, string entityId, string folderId, string navigationBehavior = "Default")
        {
            actionUniqueId = HttpUtility.UrlDecode(actionUniqueId);
            entityId = HttpUtility.UrlDecode(entityId);
            folderId = HttpUtility.UrlDecode(folderId);

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // entityId carries a JSON array of type-and-id pairs rather than a single id, one pair
            // for each selected entity.
            EntityTypeAndId[] entitiesTypeAndIds = serializer.Deserialize<EntityTypeAndId[]>(entityId);

            List<EntityAction> entityActions = new List<EntityAction>();

            foreach (EntityTypeAndId typeAndId in entitiesTypeAndIds)
            {
                // Every entity gets the same action name and folder; only its own id and type name
                // differ.
                entityActions.Add(new EntityAction()
                {
                    ActionUniqueName = actionUniqueId,
                    EntityId = typeAndId.EntityId,
                    EntityTypeName = typeAndId.EntityTypeName,
                    EntityFolderId = folderId
                });
            }

            // The model and the handler view are resolved from the first entity only, so an empty
            // array fails here with an index exception.
            var model = new MvcExecuteActionModel(actionUniqueId, entitiesTypeAndIds[0].EntityId);
            string viewName = model.BaseActionType.MvcActionHandler != null && !string.IsNullOrEmpty(model.BaseActionType.MvcActionHandler.HandlerName) ? model.BaseActionType.MvcActionHandler.HandlerName : string.Format("{0}Handler", model.BaseActionType.GetType().Name);

            ViewBag.EntityInfo = entityActions.ToArray();
            ViewBag.NavigationBehavior = navigationBehavior;
            if (IsViewAvailable(viewName))
                return PartialView(viewName, model);
            else
                return PartialView("UnkownActionHandler", model);
        }

        public ActionResult RunActionsInNewWindow(string actionUniqueId, string entityId)
        {
            actionUniqueId = HttpUtility.UrlDecode(actionUniqueId);
            entityId = HttpUtility.UrlDecode(entityId);

            ViewBag.ActionUniqName = actionUniqueId;
            ViewBag.EntityId = entityId;

            // Unlike the other actions, this renders a full view and passes the decoded values to
            // it only through ViewBag.
            return View("RunActionsInNewWindow");
        }

        public ActionResult RunFlow(string FlowId)
        {   
            // Builds an action id in the '|!~|'-separated form that RunAction splits, with the
            // flow id in the third '|' segment.
            string actionUniqueId = "E|!~|" + FlowId + "|!~|TorveNor.ServiceLayer.Services.ConfigurationStorage.ElementRegistration|!~|Run Flow|!~|";
            string entityId = FlowId;
            if (string.IsNullOrEmpty(actionUniqueId))
                throw new ArgumentNullException("actionUniqueId");

            // Since entityId is the flow id, this rejects a null or empty FlowId.
            if (string.IsNullOrEmpty(entityId))
                throw new ArgumentNullException("entityId");
            // Assumes the signed-in identity is a DecisionsIdentity; any other identity type makes
            // the cast throw.
            AbstractUserContext userContext = ((DecisionsIdentity)User.Identity).UserContext;
            var flowExec = new TorveNor.Design.Flow.Service.Execution.FlowExecutionServiceClient();
            TorveNor.Design.Flow.Mapping.DataDescription[] dataDescriptions = flowExec.GetFlowInputs(userContext, FlowId);
            // Starts the flow, and the instruction returned for its current step drives the form
            // surface.
            FlowExecutionStateInstruction finalStep = flowExec.StartFlow(userContext, FlowId);
          
            FormSurfaceModel model = new FormSurfaceModel();
            model.FlowTrackingId = finalStep.FlowTrackingId;
            // Only form-in-session instructions carry a step tracking id; every other instruction
            // type leaves it empty.
            model.FlowStepTrackingId = finalStep is BaseFormInSessionInstruction ? ((BaseFormInSessionInstruction)finalStep).StepTrackingId : string.Empty;
            model.Instruction = finalStep;
            ViewBag.IsMobile = isMobileRequest;

            return PartialView("~/Areas/HtmlPage/Views/Form/FormSurfaceView.cshtml", model);
        }

        /// <summary>
        /// Returns true as soon as any registered view engine finds a partial view with this name
        /// for the current controller context.
        /// </summary>
        private bool IsViewAvailable(string viewName)
        {
            if (ViewEngines.Engines.Any(p => {
                // Passing false for useCache makes each engine perform a fresh lookup instead of
                // using its cached locations.
                var result = p.FindPartialView(this.ControllerContext, viewName, false);
                return result.View != null; })) 
            {
                return true;
            }
            return false;
        }

        public ActionResult RefreshPropertyGridNode(string editorId, string pathString)
        {
            // The node path arrives as one comma-separated string, e.g. "a,b" becomes ["a", "b"],
            // and is passed on unchanged.
            string[] path = pathString.Split(',');

            var contextProviderClient = new ContextProviderServiceClient();
            ContextProviderNode contextProviderNode = contextProviderClient.GetPartialSnapshot(UserContextHolder.GetCurrentUserContext(), editorId, path);

            ContextProviderNodeModel model = new ContextProviderNodeModel()
            {
                EditingContextID = editorId,
                ContextProviderNode = contextProviderNode,
                Path = path
            };

            ViewBag.IsMobile = isMobileRequest;

            // Category nodes and property nodes are rendered by different partials over the same
            // model.
            if (contextProviderNode.Node is ContextCategoryNode)
            {
                return PartialView("PropertyGrid/CategoryNodeView", model);
            }
            else
            {
                return PartialView("PropertyGrid/PropertyNodeView", model);
            }
        }

        public ActionResult GetDefaultAction(string entityId, string entityTypeName)
        {
            AbstractUserContext userContext = ((DecisionsIdentity)User.Identity).UserContext;
            FolderServiceClient folderService = new FolderServiceClient();

            entityId = HttpUtility.UrlDecode(entityId);
            entityTypeName = HttpUtility.UrlDecode(entityTypeName);

            // Asks for both default-grid and grid actions, then keeps the first header flagged as
            // the default grid action.
            EntityDescriptionAndActions entityDescriptionAndActions = folderService.GetDescriptionAndActionsForAnyEntity(userContext, new EntityActionType[] { EntityActionType.DefaultGridAction, EntityActionType.Grid }, entityTypeName, entityId);
            ActionHeader actionHeader = entityDescriptionAndActions.ActionHeaders.FirstOrDefault(t => t.IsDefaultGridAction);

            // Serializes null when no header is flagged. With MVC's default JSON behaviour, this
            // result is only returned for non-GET requests.
            return this.Json(actionHeader);
        }

        public ActionResult OpenGridPopupEditor(string editorId, string pathString, string callbackOfAdvancedDialog)
        {
            string[] path = pathString.Split(',');

            var contextProviderClient = new ContextProviderServiceClient();
            // Order matters: a context is created for the property at the path, then registered as
            // its own editor, whose id is used for the snapshot.
            string initialContext = contextProviderClient.CreateContextForProperty(UserContextHolder.GetCurrentUserContext(), editorId, path);
            string editingContextId = contextProviderClient.RegisterEditor(UserContextHolder.GetCurrentUserContext(), initialContext); 
            ContextProviderNode contextProviderNode = contextProviderClient.GetSnapshot(UserContextHolder.GetCurrentUserContext(), editingContextId);

            // The model carries the newly registered editing context id, not the parent editorId,
            // so later edits in the popup target the new context.
            ContextProviderNodeModel model = new ContextProviderNodeModel()
            {
                EditingContextID = editingContextId,
                ContextProviderNode = contextProviderNode
            };

            // The callback name is passed through untouched so the dialog view can invoke it when
            // the popup closes.
            ViewData["CallbackOfAdvancedDialog"] = callbackOfAdvancedDialog;
            ViewBag.IsMobileRequest = isMobileRequest;
            return PartialView("PropertyGrid/PropertyGridView", model);
        }

        [Authorize]
        public ActionResult DescribeService(string name, string endpoint, string displayType)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            DescribeServiceModel model = new DescribeServiceModel(name);

            // Without an explicit endpoint, the name follows the pattern BasicHttpBinding_I plus
            // the service name, e.g. "Folder" becomes "BasicHttpBinding_IFolder".
            if (string.IsNullOrEmpty(endpoint))
                endpoint = string.Format("BasicHttpBinding_I{0}", name);

            model.Endpoint = endpoint;
            ViewBag.DisplayType = displayType;

            return PartialView("DescribeService", model);
        }
    }
}
