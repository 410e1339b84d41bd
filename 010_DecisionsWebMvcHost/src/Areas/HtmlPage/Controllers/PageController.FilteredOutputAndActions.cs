/*
 * Serves an HTML page's report views and action menus by calling report, folder and action service
 * clients and shaping their results into partial views or JSON. Text and blurb report output is
 * paged through the report view service, cleared of image tags and rendered. Chart regrouping
 * returns aggregated series as JSON. Folder trees and folder searches are passed through as JSON.
 * Action lists for an entity are narrowed by optional category and name lists and by
 * DoActionFiltering, then either rendered as a menu or grouped into core and folder sections.
 */
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using Decisions.Web.Mvc.Host.Utilities;
using Decisions.Web.Security;
using TorveNor;
using TorveNor.Data.ORMapper;
using TorveNor.Design.Report.Service;
using TorveNor.Design.Report.Service.Comunication;
using TorveNor.Design.Report.Service.DataFlagging.Conditions;
using TorveNor.Design.Report.Service.DataFlagging.Effects;
using TorveNor.Design.Report.SubcalcFields;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Actions.Containers;
using TorveNor.ServiceLayer.Services.ContentManagement;
using TorveNor.ServiceLayer.Services.Folder;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Web.Routing;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Providers;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities;
using Decisions.Web.MVC.Host.Controllers;
using TorveNor.Utilities.Cache;
using TorveNor.Utilities;
namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {
        
        /// <summary>
        /// Renders one page of a report's text or blurb output for an existing editing context; the
        /// page count travels in ViewBag.numberOfpage, while the model's ItemCount, TotalCount and
        /// TotalPages stay fixed at 0, 0 and 1.
        /// </summary>
        public ActionResult GetTextReportOutputAsPerRTEFilters(string outputMode, string reportId, string folderId, string editingContextId, string instanceID, int groupNo = 0, int numberOfRowsPerPage = 500, int currentPageIndex = 0)
        {
            TorveNor.ServiceLayer.Utilities.AbstractUserContext currentUserContext = ((Decisions.Web.Security.DecisionsIdentity)User.Identity).UserContext;
            ReportViewServiceClient client = new ReportViewServiceClient();
            // This lookup uses the holder's user context rather than the identity's, and only
            // DefaultTextViewGroupName is read from it.
            TorveNor.Design.Report.Service.Comunication.ReportViewInfo reportViewInfo = client.GetReportViewInfo(UserContextHolder.GetCurrentUserContext(), reportId);

            // outputMode must be the exact name of a ReportTextOutputType member; Enum.Parse is
            // case-sensitive here and throws ArgumentException for any other text.
            var reportOutputType = (TorveNor.Design.Report.Service.Comunication.ReportTextOutputType)
                    Enum.Parse(typeof(TorveNor.Design.Report.Service.Comunication.ReportTextOutputType), outputMode);
            var config = new ReportViewConfiguration();
            config.RowsPerPage = numberOfRowsPerPage;
            // Turns the caller's 1-based page number into the service's 0-based index: 4 becomes
            // 3, while both 1 and 0 map to 0.
            if (currentPageIndex > 0)
                currentPageIndex--;
            // Only RowsPerPage is set on the configuration, so groups and sorts are not passed
            // with this call.
            ReportViewContext context = client.UpdateReportViewInfo(currentUserContext, editingContextId, config, currentPageIndex, reportOutputType);
            ReportViewResult result = context.ReportViewResult;
            int numberOfPage = context.ReportViewResult.PageCount;

            List<ReportTextOutput> itemsToMaintain = new List<ReportTextOutput>();
            // Blurb output is used only when TextOutput is null; an empty TextOutput array still
            // wins and yields no items.
            var textOuputs = result.TextOutput ?? result.BlurbOutput;
            if (textOuputs != null)
            {
                foreach (var reportString in textOuputs)
                {
                    // Items whose text is null are dropped rather than handed to the view.
                    if (reportString.ItemText != null)
                    {
                        // The lazy pattern removes each img tag up to its first closing bracket,
                        // ignoring case: "a<IMG src=x>b" becomes "ab".
                        reportString.ItemText = System.Text.RegularExpressions.Regex.Replace(reportString.ItemText, "<img.*?>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        itemsToMaintain.Add(reportString);
                    }
                }
            }

            ViewData["outputMode"] = outputMode;
            ViewData["reportId"] = reportId;
            ViewData["folderId"] = folderId;
            ViewData["groupNo"] = groupNo;
            ViewBag.numberOfpage = numberOfPage;
            // Each summary flag is true either because that mode was requested or because the
            // context reports such a summary.
            ViewData["hasBlurbSummary"] = (reportOutputType == ReportTextOutputType.Blurb || context.HasBlurbSummary);
            ViewData["hasTextSummary"] = (reportOutputType == ReportTextOutputType.Text_Only || context.HasTextSummary);

            // FolderId in the model carries instanceID; the folderId argument reaches the view
            // only through ViewData.
            return View("_TextReportItemsView", new
                 {
                     FolderId = instanceID,
                     UserContext = currentUserContext,
                     ItemCount = 0,
                     TotalCount = 0,
                     reportId = reportId,
                     ReportItems = itemsToMaintain.ToArray(),
                     TotalPages = 1,
                     DefaultGroupName = reportViewInfo.DefaultTextViewGroupName,
                     ReportContextId = context.ContextId
                 }.ToExpando());
        }
        
        /// <summary>
        /// Returns the viewer shell with the identifiers passed straight through; no service is
        /// called and reloadReport is always true.
        /// </summary>
        public ActionResult RenderTextOutputView(string outputMode, string reportId, string folderId, string instanceID, string componentID, string defaultReportId)
        {           
            ViewBag.instanceId = instanceID;
            ViewBag.reloadReport = true;
            return View("_TextOutputReportViewerView", new 
                {
                    reportId = reportId,
                    folderId = folderId,
                    outputMode = outputMode,
                    componentId = componentID,
                    defaultReportId = defaultReportId

                }.ToExpando());            
        }

        /// <summary>
        /// Json without AllowGet makes MVC reject GET requests, so this and SearchEntities answer
        /// POST only.
        /// </summary>
        public JsonResult GetMyRootFoldersForTree()
        {
            TorveNor.ServiceLayer.Utilities.AbstractUserContext currentUserContext = ((Decisions.Web.Security.DecisionsIdentity)User.Identity).UserContext;
            FolderServiceClient folderService = new FolderServiceClient();
            FolderForTree[] searchallroots = folderService.GetMyRootFoldersForTree(currentUserContext);
            return Json(searchallroots.ToArray());
        }

        public JsonResult SearchEntities(String searchingKey)
        {
            var entityTypesToCheck = new List<EntityTypeInfo>();
            var folderEntityInfo = new EntityTypeInfo();
            // Type.ToString gives the namespace-qualified name of Folder, which is the form used
            // to name the entity type.
            folderEntityInfo.EntityTypeName = typeof(TorveNor.ServiceLayer.Services.Folder.Folder).ToString();
            entityTypesToCheck.Add(folderEntityInfo);
            TorveNor.ServiceLayer.Utilities.AbstractUserContext currentUserContext = ((Decisions.Web.Security.DecisionsIdentity)User.Identity).UserContext;
            FolderServiceClient folderService = new FolderServiceClient();
            // The search runs on the given search key and is limited to Folder entities.
            EntityHeaderData[] searchallroots = folderService.SearchEntities(currentUserContext, searchingKey, entityTypesToCheck.ToArray());
            return Json(searchallroots.ToArray());
        }
       
        /// <summary>
        /// Applies new groupings, sorts and page size to an existing report context in Chart mode
        /// and returns the aggregated chart data.
        /// </summary>
        public JsonResult SmartUpdateReportContext(string contextId, string groups, string sorts, int rowsPerPage, int pageIndex = 0) 
        {
            var serializer = new JavaScriptSerializer();
            // groups and sorts must be JSON array text, for example ["Region","Year"].
            string[] groupingsArr = serializer.Deserialize<string[]>(groups);
            string[] sortsArr = serializer.Deserialize<string[]>(sorts);

            var viewConfig = new ReportViewConfiguration
            {               
                Groups = groupingsArr,
                Sorts = sortsArr,
                RowsPerPage = rowsPerPage,
            };

            TorveNor.ServiceLayer.Utilities.AbstractUserContext currentUserContext = ((Decisions.Web.Security.DecisionsIdentity)User.Identity).UserContext;
            ReportViewServiceClient client = new ReportViewServiceClient();
            TorveNor.Design.Report.Service.Comunication.ReportViewContext result = null;
            if (contextId != null)
            {
                // With no contextId there is nothing to update, and result stays null.
                result = client.UpdateReportViewInfo(currentUserContext, contextId, viewConfig, pageIndex, TorveNor.Design.Report.Service.Comunication.ReportTextOutputType.Chart);
            }
            if (result != null)
            {
                var aggregationData = result.ReportAggregationData;
                var chartSource = new Models.ChartSource(aggregationData);
                var subTotals = new List<SubCalcFieldDefinition>(result.SubTotals ?? new SubCalcFieldDefinition[0]);
                // Success returns an object with data and series, built from the aggregation data
                // and allowed over GET.
                return new DecisionsJsonResult { Data = new { data = chartSource.data, series = chartSource.series }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            }
            // Reached only when result is null, so the body is JSON null and, without AllowGet,
            // GET requests are refused.
            return Json(result);
        }

        /// <summary>
        /// Builds the action menu for one entity; the category and name filters arrive as JSON
        /// array text, and a null filter means no filtering on that field.
        /// </summary>
        public ActionResult GetFilteredActions(string instanceID, string actionEntityName, string actionEntityID, string folderId, bool previewShowActions = true, string menuInstanceId = null, string actionCategoriesToFilter = null, string actionNamesToFilter = null, bool ShowDescription = true, bool ignoreNavigateToParent = true, String menuType = null)
        {
            var serializer = new JavaScriptSerializer();
            string[] categoriesToFilter = null;
            if (actionCategoriesToFilter != null) {
                categoriesToFilter = serializer.Deserialize<string[]>(actionCategoriesToFilter);
            }
            string[] namesToFilter = null;
            if (actionNamesToFilter != null)
            {
                namesToFilter = serializer.Deserialize<string[]>(actionNamesToFilter);
            }
            // A blank folderId throws, giving a server error, whereas BuildActions reports the
            // same case as a JSON message.
            if (string.IsNullOrWhiteSpace(folderId))
            {
                throw new Exception("folderID can not be empty or null");
            }
            // A missing menu id is replaced by a new Guid; its default form has hyphens and no
            // braces, so stripping leaves 32 hex digits.
            if (String.IsNullOrWhiteSpace(menuInstanceId))
            {
                menuInstanceId = Guid.NewGuid().ToString();
                menuInstanceId = menuInstanceId.Replace("{", "").Replace("}", "").Replace("-", "");
            }
            // A blank entity id returns a JSON message instead of the view, before any service
            // call.
            if(String.IsNullOrWhiteSpace(actionEntityID))
                return Json("no actions provided", JsonRequestBehavior.AllowGet);
            
            TorveNor.ServiceLayer.Utilities.AbstractUserContext currentUserContext = ((Decisions.Web.Security.DecisionsIdentity)User.Identity).UserContext;
            FolderServiceClient folderService = new FolderServiceClient();
            // Only ViewActions and Execute actions are requested for the named entity.
            EntityDescriptionAndActions folderWithActions = folderService.GetDescriptionAndActionsForAnyEntity(currentUserContext, new[] { EntityActionType.ViewActions, EntityActionType.Execute }, actionEntityName, actionEntityID);

            if (categoriesToFilter != null) { // filter categories if requested
                // Pairs every action with every requested category and keeps the matching pairs,
                // so action order is kept but a category listed twice, as in ["A","A"], keeps each
                // "A" action twice.
                folderWithActions.Actions = folderWithActions.Actions.SelectMany(action => categoriesToFilter, (action, cat) => new { action, cat }).Where(a => a.action.Category == a.cat).Select(a => a.action).ToArray();
            }
            if (namesToFilter != null)
            { // filter actions if names filtered
                // Runs after the category filter, so an action must match both lists to remain;
                // names are compared exactly.
                folderWithActions.Actions = folderWithActions.Actions.SelectMany(action => namesToFilter, (action, name) => new { action, name }).Where(a => a.action.Name == a.name).Select(a => a.action).ToArray();
            }

            // The result of DoActionFiltering replaces the list after both optional filters.
            folderWithActions.Actions = DoActionFiltering(folderWithActions.Actions);

            ViewBag.previewShowAction = previewShowActions;
            ViewData["ActionEntityID"] = actionEntityID;
            ViewData["ReportInsatnceID"] = instanceID;
            ViewData["ShowDescription"] = ShowDescription;
            ViewData["MenuType"] = menuType;
            ViewData["MenuInstanceId"] = menuInstanceId;
            return View("~/Areas/HtmlPage/Views/Page/_ActionsAndDescription.cshtml", folderWithActions);
        }

        /// <summary>
        /// Returns action headers grouped into sections for a folder: a core section of global
        /// actions and, when any exist, a section of actions specific to that folder.
        /// </summary>
        public JsonResult BuildActions(string entityId, string folderId, bool ignoreNavigateAction, bool ignoreNavigateToParent = false, bool navigateInNewWindow = false)
        {
            var serializer = new JavaScriptSerializer();
            if (string.IsNullOrWhiteSpace(folderId))
            {
                // Validation failures return a plain JSON message rather than an error status.
                return Json("folderID can not be empty or null", JsonRequestBehavior.AllowGet);
            }

            if (string.IsNullOrWhiteSpace(entityId))
            {
                return Json("EntityID can not be empty or null", JsonRequestBehavior.AllowGet);
            }

            var currentUserContext = UserContextHolder.GetCurrentUserContext();
            CommonActionServiceClient client = new CommonActionServiceClient();
            // Fetches headers of five action types for the folder, identified by the Folder type's
            // full name and folderId.
            var viewActionsHeaders = client.GetActionHeadersForAnyEntity(currentUserContext, new[] { EntityActionType.Balloon, EntityActionType.Navigate, EntityActionType.ViewActions, EntityActionType.Execute, EntityActionType.Folder }, 
                typeof(TorveNor.ServiceLayer.Services.Folder.Folder).FullName, folderId);
            System.Predicate<ActionHeader> includeItemsPredicate = a => a.IsGlobal || a.EntityIds.Any(id =>
                    {

                        if (string.Equals(a.EntityTypeIdentifier, typeof(TorveNor.ServiceLayer.Services.Folder.Folder).FullName, StringComparison.OrdinalIgnoreCase))
                        {
                            return string.Equals(id, folderId, StringComparison.OrdinalIgnoreCase);
                        }

                        return false;
                    }) 
                ;

            // add folder actions
            var folder = client.GetFolderByID(UserContextHolder.GetCurrentUserContext(), folderId);

            var actionHeaders = new List<ActionsWrapper>();

            // Global headers come from a separate query limited to ViewActions and pass through
            // the DoActionFiltering extension.
            var globalActionHeaders = new CommonActionServiceClient().GetGlobalActionHeaders(UserContextHolder.GetCurrentUserContext(), new EntityActionType[] { EntityActionType.ViewActions });
            globalActionHeaders = globalActionHeaders.DoActionFiltering();
            // The core section is added even when it holds no actions, and always carries Order 0.
            actionHeaders.Add(new ActionsWrapper() { ActionsHeader = globalActionHeaders, Header = "Core Actions", Order = 0 });

            // Global headers are left out here, since the core section carries global ones from
            // its own query; the rest are sorted by category.
            var folderActionHeaders = viewActionsHeaders.OrderBy(a => a.Category).Where(a => a.IsGlobal == false).ToArray();
            if (folderActionHeaders.Length > 0)
                actionHeaders.Add(new ActionsWrapper() { ActionsHeader = folderActionHeaders.DoActionFiltering(), Header = string.Format("{0} Actions", folder.EntityName), Order = 1 });

            var actionHeadersByType = actionHeaders.ToArray();
            // Sections are serialized in the order added, with GET allowed.
            return Json(actionHeadersByType, JsonRequestBehavior.AllowGet);

        }
    }
}
