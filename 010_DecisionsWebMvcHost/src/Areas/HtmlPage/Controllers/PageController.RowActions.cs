/*
 * Builds the action menus offered for a single report row and for a multi-row selection. Each
 * entry point asks the folder service, using the signed-in user's context, for the actions
 * available on an entity or entities. It then narrows the result through the shared filtering
 * helpers. The result goes back either as JSON or as the shared _ActionsAndDescription partial
 * view, with menu settings passed through ViewData or ViewBag.
 */
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Utilities;
using Decisions.Web.Mvc.Host.Utilities;
using TorveNor.ServiceLayer.Services.TimelineDelegateProvider;
using TorveNor.ServiceLayer.Services.Content;
using TorveNor.ServiceLayer.Services.WebServer;
using TorveNor.WebServiceClients.CoreServices.Net;
using Decisions.Server.External.Folder;
using Decisions.Server.External.WebServer;
using Decisions.Web.Attributes;
using Decisions.Web.Security;
using Decisions.Web.Utilities;
using Decisions.Web.Mvc.Host.Areas.HtmlPage;
using TorveNor.ServiceLayer.Services.MobilityRequest;
using Decisions.Web.Configuration.Session;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using TorveNor.Design.ObjectEditing.Services;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using System.Web.Script.Serialization;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models.Page;
using Decisions.Web.Mvc.Host.Utilities;
using Decisions.Web.Mvc.Host.Utilities.Widget;
using TorveNor.ServiceLayer.PropertyEditorTypes;
using TorveNor.Utilities.Encoding;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.ActionTypes;
using TorveNor.ServiceLayer.Services.PropertyEditor;
using Newtonsoft.Json;
using TorveNor.Utilities;
using Decisions.Server.External.WebServer.MobilityRequest;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {
        #region Basic Methods

        /// <summary>
        /// Keeps only headers whose Category exactly equals the given name (ordinal,
        /// case-sensitive) and sorts them by Name. A null input list or an empty category name
        /// yields null, not an empty array.
        /// </summary>
        private static ActionHeader[] FilterActionsOfGivenCategory(string actionCategory, IEnumerable<ActionHeader> filterActions)
        {
            if (filterActions != null && string.IsNullOrEmpty(actionCategory) == false)
            { return filterActions.Where(axn => axn.Category != null && axn.Category.Equals(actionCategory)).OrderBy(s => s.Name).ToArray(); }
            return null;
        }

        public EntityDescriptionAndActions GetFilterdReportRowDescriptionAndAction(string actionEntityName, string actionEntityID, string folderId, bool ignoreNavigateToParent = true, bool getActionsOfSpecificCategory = false, string filterActionCategoryName = null)
        {
            AbstractUserContext aUserContext = ((DecisionsIdentity)User.Identity).UserContext;
            FolderServiceClient aFolder = new FolderServiceClient();
            EntityDescriptionAndActions actionAndDescription = aFolder.GetDescriptionAndActionsForAnyEntity(aUserContext,
                                                                                                    new EntityActionType[]
                                                                                                {
                                                                                                    EntityActionType.Navigate,
                                                                                                    EntityActionType.Execute
                                                                                                }, actionEntityName,
                                                                                                                        actionEntityID);
            Predicate<ActionHeader> includeitemspredicate = new Predicate<ActionHeader>(axn => axn != null);

            // The category filter runs only when the flag is set and a category name is given.
            // Otherwise the headers pass through unchanged.
            actionAndDescription.ActionHeaders = (getActionsOfSpecificCategory && !string.IsNullOrEmpty(filterActionCategoryName)) ? FilterActionsOfGivenCategory(filterActionCategoryName, actionAndDescription.ActionHeaders) : actionAndDescription.ActionHeaders;
            // Drops headers with a null or empty Name before the final filter, so the menu never
            // shows blank entries.
            actionAndDescription.ActionHeaders = actionAndDescription.ActionHeaders.Where(a => !string.IsNullOrEmpty(a.Name)).ToArray();
            // Mobile requests go through the mobile filter and all others through the standard
            // DoActionFiltering, so the two clients can receive different action sets.
            actionAndDescription.ActionHeaders = isMobileRequest ? FilterActionsMobile(actionAndDescription.ActionHeaders) : DoActionFiltering(actionAndDescription.ActionHeaders);
            return actionAndDescription;
        }
        public ActionResult GetFilterdReportRowDescriptionAndActionForMobile(string actionEntityName, string actionEntityID,
            string folderId, bool ignoreNavigateToParent = true)
        {
            // Calls the shared method with its default flags, so no category filtering happens.
            // AllowGet is needed because MVC otherwise refuses to return JSON to a GET request.
            return Json(GetFilterdReportRowDescriptionAndAction(actionEntityName, actionEntityID, folderId), JsonRequestBehavior.AllowGet);
        }
        public ActionResult GetAllReportRowDescriptionAndAction(string instanceID, string actionEntityName, string actionEntityID, string menuInstanceId = null, bool ShowDescription = true, bool ignoreNavigateToParent = true, string menuType = null, bool previewShowActions = true)
        {
            // Each rendered menu needs an id. When the caller supplies none, one is made from a
            // new GUID with hyphens and braces stripped, for example
            // "1b4e28ba-2fa1-11d2-883f-0016d3cca427" becomes "1b4e28ba2fa111d2883f0016d3cca427".
            if (string.IsNullOrWhiteSpace(menuInstanceId))
            {
                menuInstanceId = Guid.NewGuid().ToString();
                menuInstanceId = menuInstanceId.Replace("{", "").Replace("}", "").Replace("-", "");
            }


            // Without an entity id, a plain JSON message is returned instead of the partial view.
            // Callers must therefore handle both response shapes.
            if (string.IsNullOrWhiteSpace(actionEntityID)) return Json("no actions provided", JsonRequestBehavior.AllowGet);
            AbstractUserContext aUserContext = ((DecisionsIdentity)User.Identity).UserContext;

            FolderServiceClient aFolder = new FolderServiceClient();
            EntityDescriptionAndActions actionAndDescription = aFolder.GetDescriptionAndActionsForAnyEntity(aUserContext,
                                                                                               new EntityActionType[]
                                                                                                {
                                                                                                    EntityActionType.Navigate,
                                                                                                    EntityActionType.Execute
                                                                                                }, actionEntityName,
                                                                                               actionEntityID);
            // Only the standard filter applies here, with no category, empty-name or mobile
            // filtering, unlike GetFilterdReportRowDescriptionAndAction.
            actionAndDescription.ActionHeaders = DoActionFiltering(actionAndDescription.ActionHeaders);
            ViewBag.previewShowAction = previewShowActions;
            // These keys, spelling included, are how the partial view finds its settings, so
            // renaming one here breaks the view's lookup.
            ViewData["ActionEntityID"] = actionEntityID;
            ViewData["ReportInsatnceID"] = instanceID;
            ViewData["ShowDescription"] = ShowDescription;
            ViewData["MenuType"] = menuType;
            ViewData["MenuInstanceId"] = menuInstanceId;
            return View("~/Areas/HtmlPage/Views/Page/_ActionsAndDescription.cshtml", actionAndDescription);
        }

        /// <summary>
        /// Retrieves actions that can be be run on the given array of entityIds
        /// </summary>
        /// <param name="entityTypeAndIds">a json string of entity type and ids. Probable call is groupActionsMenu(['[{ \'Id\' : \'91a98176-762c-4c03-83d0-b42959c2dc65\', \'EntityType\': \'DatabaseTable\'}]'])</param>
        /// <param name="instanceId">instance Id for the tooltip the menu will be attached to</param>
        /// <param name="menuType">type of menu to render</param>
        /// <returns></returns>
        public ActionResult GetGroupActions(string entityTypeAndIds, string instanceId, string menuType = "groupActionsMenu")
        {
            FolderServiceClient aFolder = new FolderServiceClient();
            AbstractUserContext aUserContext = ((DecisionsIdentity)User.Identity).UserContext;
            JavaScriptSerializer js = new JavaScriptSerializer();
            // Expects a JSON array of objects carrying Id and EntityType. Every id in the array
            // counts toward the selection total used in the labels below.
            EntityTypeAndId[] ids = js.Deserialize<EntityTypeAndId[]>(entityTypeAndIds);
            // Group menus ask only for Navigate actions, whereas the row menus above also include
            // Execute.
            GroupAction[] actions = aFolder.GetGroupActionsForEntities(aUserContext, new[] { EntityActionType.Navigate }, ids);

            // group them by category and sort by action order within each category
            var groupedActions = actions.GroupBy(a => a.Action.Category).OrderBy(g => g.Key).Select(g => new { Category = g.Key, Actions = g });

            // This total is the denominator in each action's label. The numerator is how many of
            // the selected entities that action applies to.
            int numEntitiesSelected = ids.Length;

            List<BaseActionType> retval = new List<BaseActionType>();
            foreach (var g in groupedActions)
            {
                foreach (var a in g.Actions.OrderBy(a => a.Action.Order).ThenBy(a => a.Action.Name))
                {
                    BaseActionType ga = a.Action;
                    // Writes the label onto the action object itself. For example, a group named
                    // "Delete" that applies to 2 of 5 selected entities gets "Delete  2/5", with
                    // two spaces because the format string starts with one.
                    ga.ActionGroupName = a.Name + " " + String.Format(" {0}/{1}", a.Entities.Length, numEntitiesSelected);
                    retval.Add(ga);
                }
            }

            // Group results are placed in Actions rather than ActionHeaders, and IsGroupActions is
            // set to true alongside them.
            var desc = new EntityDescriptionAndActions();
            desc.Actions = DoActionFiltering(retval.ToArray());
            ViewBag.IsGroupActions = true;
            ViewBag.ReportInsatnceID = instanceId;
            ViewBag.ShowDescription = false;
            ViewBag.MenuType = menuType;
            // Each request gets a fresh menu id built the same way as in
            // GetAllReportRowDescriptionAndAction, so repeated menus never share an id.
            ViewBag.MenuInstanceID = Guid.NewGuid().ToString().Replace("{", "").Replace("}", "").Replace("-", ""); ;
            // The deserialized entity list is handed to the view so the chosen action can later be
            // applied to those entities.
            ViewBag.EntityInof = ids;
            return View("~/Areas/HtmlPage/Views/Page/_ActionsAndDescription.cshtml", desc);
        }

        #endregion
    }
}
