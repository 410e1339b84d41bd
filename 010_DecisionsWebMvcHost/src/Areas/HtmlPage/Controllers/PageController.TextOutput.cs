/*
 * Serves report and group-action data to HTML pages through three controller actions, each calling
 * service clients with the signed-in user's context. GetDatagridGroupActions turns a JSON list of
 * entity type/id pairs into one sorted, flattened action list and renders it with a shared actions
 * partial view. GetTextReportOutput gets a report view context in one of three ways: tile
 * drill-down, matrix intersection drill-down, or a plain build/refresh. It then filters and cleans
 * the text or blurb items for a partial view. GetTextReportOutputRTEFilters refreshes an existing
 * editing context and returns its current page as JSON grid rows with cell and row color entries.
 * The report context id is the state carried between requests, and the text action returns any
 * newly built id to its view.
 */
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using Decisions.Web.Mvc.Host.Controllers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Async;
using TorveNor.Design.Report.Service;
using Decisions.Web.Mvc.Host.Utilities;
using Decisions.Web.Security;
using TorveNor;
using TorveNor.Design.Report.Matrix;
using TorveNor.Design.Report.Service.Comunication;
using TorveNor.Utilities.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {

        /// <summary>
        /// Builds the group-actions menu for a set of selected grid entities. The actions are
        /// flattened into one list ordered by category, then by Order, then by Name, and the view
        /// is told they are group actions.
        /// </summary>
        public ActionResult GetDatagridGroupActions(string entityTypeAndIds, string instanceId, string menuType = "groupActionsMenu")
        {
            TorveNor.ServiceLayer.Services.Folder.FolderServiceClient folderService = new TorveNor.ServiceLayer.Services.Folder.FolderServiceClient();
            var userContext = ((DecisionsIdentity)User.Identity).UserContext;

            // Expects a JSON array of objects whose fields match EntityTypeAndId; a malformed
            // string makes the serializer throw before any service call.
            var entityTypeAndIdsDeserialized = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<TorveNor.ServiceLayer.Services.Folder.EntityTypeAndId[]>(entityTypeAndIds);
            
        
            // The action-type filter is a one-element array whose single slot is left at its
            // default value.
            TorveNor.ServiceLayer.Services.Folder.GroupAction[] groupActions = folderService.GetGroupActionsForEntities(userContext, new TorveNor.ServiceLayer.Actions.EntityActionType[1], entityTypeAndIdsDeserialized);

            // Categories are sorted by their name string. The anonymous Key/Actions pair keeps
            // each category's actions together for the nested loops below.
            var groupActionsGroupedByCategory = groupActions.GroupBy<TorveNor.ServiceLayer.Services.Folder.GroupAction,string>(a=> a.Action.Category).OrderBy(g => g.Key).Select(g => new{Key=g.Key, Actions=g});

            int instancesCount = entityTypeAndIdsDeserialized.Length;
            List<TorveNor.ServiceLayer.Actions.BaseActionType> actionsArray = new List<TorveNor.ServiceLayer.Actions.BaseActionType>();
            //enumerate categories
            foreach (var group in groupActionsGroupedByCategory)
            {
                //enumerate group actions which belongs to the current category
                foreach (var groupAction in group.Actions.OrderBy(a=> a.Action.Order).ThenBy(a=> a.Action.Name))
                {
                    var action = groupAction.Action;
                    // Mutates the action object returned by the service; for a group action named
                    // "Approve" the group name becomes "Approve ChangeGroupData".
                    action.ActionGroupName = string.Format("{0} {1}", groupAction.Name, "ChangeGroupData");
                    actionsArray.Add(action);
                }
            }
            var descriptionAndActions = new TorveNor.ServiceLayer.Services.Folder.EntityDescriptionAndActions();
            descriptionAndActions.Actions = actionsArray.ToArray();
            ViewBag.IsGroupActions = true;
            ViewBag.ReportInsatnceID= instanceId;
            ViewBag.ShowDescription = false;
            ViewBag.MenuType = menuType;
            // Guid.ToString() with no format gives 36 characters with four dashes and no braces,
            // so the result is 32 hex digits, a fresh id for each rendered menu.
            ViewBag.MenuInstanceID = Guid.NewGuid().ToString().Replace("{", "").Replace("}", "").Replace("-", "");
            // Hands the deserialized type/id pairs to the view along with the actions.
            ViewBag.EntityInof = entityTypeAndIdsDeserialized;
            return View("~/Areas/HtmlPage/Views/Page/_ActionsAndDescription.cshtml", descriptionAndActions);
        }

        /// <summary>
        /// Returns the text or blurb items of a report page as a partial view. The context comes
        /// from a tile, from one intersection of the report's matrix, or from building or
        /// refreshing the report. The search filter applies in every case.
        /// </summary>
        public ActionResult GetTextReportOutput(TextOutputModel textModel)
        {
            var userContext = ((DecisionsIdentity)User.Identity).UserContext;
            // Converts the 1-based page number from the client to 0-based: 3 becomes 2, while 0
            // stays 0.
            if (textModel.pageIndex > 0)
            {
                textModel.pageIndex -= 1;
            }
            var reportViewServiceClient = new ReportViewServiceClient();
            ReportViewInfo reportViewInfo = reportViewServiceClient.GetReportViewInfo(UserContextHolder.GetCurrentUserContext(), textModel.reportId);
            // Enum.Parse is case-sensitive and throws on a null or unknown mode name, so
            // outputMode must match a ReportTextOutputType member exactly.
            var viewOutputType = (ReportTextOutputType) Enum.Parse(typeof (ReportTextOutputType), textModel.outputMode);
            var configuration = new ReportViewConfiguration();
            configuration.RowsPerPage = textModel.rowPerPage; 
            var context = (ReportViewContext) null;
            ReportViewResult reportViewResult = null;
            int actualSortsCount = 0;
            // Tile drill-down needs both drill flags and a tile id. Any other drill request goes
            // to the intersection path below.
            if (textModel.isDrillForTile && textModel.isDrill && !string.IsNullOrEmpty(textModel.tileType))
            {
                var tiles = reportViewServiceClient.GetTiles(userContext, textModel.reportViewContext);
                var tile = tiles.FirstOrDefault(t => t.Id.Equals(textModel.tileType));
                // A null search key is replaced with an empty string before it is passed to the
                // tile load.
                if(string.IsNullOrEmpty(textModel.reportSearchKey))
                {
                    textModel.reportSearchKey = "";
                }
                // When no tile has the requested id, context stays null and the output list below
                // ends up empty.
                if (tile != null)
                    context = reportViewServiceClient.LoadReportTileData(userContext, textModel.reportViewContext, 0, viewOutputType, tile.Id, textModel.reportSearchKey);
            }
            else
            {
                if (textModel.isDrill)
                {
                    ReportMatrixOutput matrixInfo = null;
                    IntersectionData selectedIntersectionData = new IntersectionData();
                    // With a blank id, selectedIntersectionData stays a new, empty
                    // IntersectionData and is passed to the load as is.
                    if (!string.IsNullOrWhiteSpace(textModel.id))
                    {
                        var textModelIdSegments = textModel.id.Split('_');
                        // An id with no underscore names a row only, so the intersection is found
                        // by matching row names against reportSearchKey.
                        if (textModelIdSegments.Length <= 1)
                        {
                            if (textModel.useMatrixAsSource)
                            {
                                // Computing the matrix from the existing context counts as one
                                // sort level, so only rows at the first level can match below.
                                matrixInfo = reportViewServiceClient.ComputeReportViewInfoMatrix(userContext, textModel.reportViewContext);
                                actualSortsCount = 1;
                            }
                            else
                            {
                                // Builds a new context in MatrixMode just to read its aggregation
                                // data. Math.Max guards the 0-based page index against a negative
                                // value.
                                var tempContext = reportViewServiceClient.BuildReportViewInfo(userContext,
                                    textModel.reportId, textModel.folderId,
                                    null, null, configuration, Math.Max(0, textModel.pageIndex), ReportTextOutputType.MatrixMode);
                                matrixInfo = tempContext.ReportAggregationData;
                                // The new context id replaces the one in the model, so the
                                // intersection load below and the returned view both use this
                                // context.
                                textModel.reportViewContext = tempContext.ContextId;
                                actualSortsCount = tempContext.Configuration.Sorts.Count();
                            }

                            foreach (var item in matrixInfo.IntersectionData)
                            {
                                // GetName sets rowIndex through its ref parameter, and the check
                                // below uses that value.
                                var rowIndex = 1;
                                var rowName = GetName(item.Row, ref rowIndex);
                                // Items whose row index exceeds the number of sort levels are
                                // skipped, so only rows within the sorted levels are compared with
                                // the search key.
                                if (rowIndex > actualSortsCount)
                                {
                                    continue;
                                }
                                // The first matching row name wins because the loop breaks.
                                if (rowName == textModel.reportSearchKey)
                                {
                                    selectedIntersectionData = item;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // An id like "3_7" means row id "3" and column id "7". The matrix is
                            // prepared into a MatrixView so its cells can be matched by owning row
                            // and column.
                            matrixInfo = reportViewServiceClient.ComputeReportViewInfoMatrix(userContext, textModel.reportViewContext);
                            var matrixView = new MatrixView();
                            matrixView.PrepareData(matrixInfo);
                            foreach (var cell in matrixView.MatrixInfo.Cells)
                            {
                                // There is no break, so if several cells match, the last one wins.
                                // Segments after the second are ignored.
                                if(cell.OwningRow.Id.ToString()==textModelIdSegments[0] && cell.OwningColumn.Id.ToString() == textModelIdSegments[1])
                                {
                                    selectedIntersectionData = cell.IntersectionData;
                                }
                                
                            }
                            
                        }
                    }
                    
                    
                    // The switch compares exact strings. Any mode other than "Blurb" or "Text"
                    // loads chart output, and the intersection data is always loaded at page 0.
                    switch (textModel.outputMode)
                    {
                        case "Blurb":
                            context = reportViewServiceClient.LoadReportIntersectionData(userContext, textModel.reportViewContext, 0, ReportTextOutputType.Blurb, selectedIntersectionData, textModel.useMatrixAsSource);
                            break;
                        case "Text":
                            context = reportViewServiceClient.LoadReportIntersectionData(userContext, textModel.reportViewContext, 0, ReportTextOutputType.Text, selectedIntersectionData, textModel.useMatrixAsSource);
                            break;
                        default:
                            context = reportViewServiceClient.LoadReportIntersectionData(userContext, textModel.reportViewContext, 0, ReportTextOutputType.Chart, selectedIntersectionData, textModel.useMatrixAsSource);
                            break;
                    }
                    
                }
                else
                {
                    // With no context yet, a new one is built for the requested page and its id is
                    // kept in the model; otherwise the existing context is refreshed with the new
                    // page and row settings.
                    if (string.IsNullOrWhiteSpace(textModel.reportViewContext))
                    {
                        context = reportViewServiceClient.BuildReportViewInfo(userContext, textModel.reportId, textModel.folderId, null, null, configuration, textModel.pageIndex, viewOutputType);
                        textModel.reportViewContext = context.ContextId;
                    }
                    else
                        context = reportViewServiceClient.RefreshReportData(userContext, textModel.reportViewContext, configuration, textModel.pageIndex, viewOutputType);
                }

            }
            if (context != null)
                reportViewResult = context.ReportViewResult;

            var reportTextOutputList = new List<ReportTextOutput>();

            ReportTextOutput[] textOutputArray = null;

            // Text output takes priority over blurb output when both are present.
            if (reportViewResult != null && reportViewResult.TextOutput != null)
                textOutputArray = reportViewResult.TextOutput;
            else if (reportViewResult != null && reportViewResult.BlurbOutput != null)
                textOutputArray = reportViewResult.BlurbOutput;

            if (textOutputArray != null)
            {
                int j = 0;
                foreach (var item in textOutputArray)
                {
                    // Items with null text are dropped whether or not a search string is given.
                    if (item.ItemText != null)
                    {
                        if (!string.IsNullOrWhiteSpace(textModel.searchString))
                        {
                            // The search is case-insensitive and runs before img tags are removed,
                            // so text inside an img tag also counts as a match.
                            if (item.ItemText.IndexOf(textModel.searchString, StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                // The lazy pattern removes each img tag up to its first closing
                                // bracket: "a<img src='x'>b" becomes "ab".
                                item.ItemText = System.Text.RegularExpressions.Regex.Replace(item.ItemText, @"<img.*?>",
                                    string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                                reportTextOutputList.Add(item);
                            }
                        }
                        else
                        {
                            item.ItemText = System.Text.RegularExpressions.Regex.Replace(item.ItemText, @"<img.*?>",
                                string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            reportTextOutputList.Add(item);
                        }
                        j++;
                    }
                }
            }
            

            ViewData["outputMode"] = textModel.outputMode;
            ViewData["reportId"] = textModel.reportId;
            ViewData["folderId"] = textModel.folderId;
            ViewData["groupNo"] = textModel.groupNo;
            ViewData["NoDataMessage"] = textModel.NoDataMessage;

            // When no tile matched in the tile drill path, context is null and the summary flags
            // depend only on the output type.
            ViewData["hasBlurbSummary"] = (viewOutputType == ReportTextOutputType.Blurb || (context != null && context.HasBlurbSummary));

            ViewData["hasTextSummary"] = (viewOutputType == ReportTextOutputType.Text || (context != null && context.HasTextSummary));
            
            

            // The anonymous model is turned into an expando for the view. contextId carries the
            // current context id so the next request can refresh instead of rebuild.
            return View("_TextReportItemsView", new
            {
                id = textModel.instanceID,
                userContext = userContext,
                MinPrimaryActions = textModel.minPrimaryActions,
                MinSecondaryActions = textModel.minSecondaryActions,
                showActionBar = textModel.showActionBar,
                folderId= textModel.folderId,
                outputItems = reportTextOutputList.ToArray(),
                columnToDisplay=textModel.columnToDisplay,
                DefaultTextViewGroupName= reportViewInfo.DefaultTextViewGroupName,
                contextId=textModel.reportViewContext
            }.ToExpando());

        }

        /// <summary>
        /// Refreshes an existing editing context and returns one page of grid data as JSON. Each
        /// row becomes a dictionary of cell values plus its id, serialized entity actions and
        /// preview text. Cell and row colors are sent as separate lists keyed by row id.
        /// </summary>
        public JsonResult GetTextReportOutputRTEFilters(string outputMode, string reportId, string folderId, string editingContextId, string instanceID, int numberOfRowsPerPage=500, int currentPageIndex=0)
        {
            var userContext = ((DecisionsIdentity)User.Identity).UserContext;
            var reportViewServiceClient = new ReportViewServiceClient();
            ReportViewInfo reportViewInfo = reportViewServiceClient.GetReportViewInfo(UserContextHolder.GetCurrentUserContext(), reportId);
            var viewOutputType = (ReportTextOutputType)Enum.Parse(typeof(ReportTextOutputType), outputMode);
            var configuration = new ReportViewConfiguration();
            configuration.RowsPerPage = numberOfRowsPerPage;
            // The client page number is 1-based; page 1 becomes index 0, and 0 stays 0.
            if (currentPageIndex > 0) currentPageIndex--;
            // Unlike the text action, this needs an existing context id and never builds a new
            // context.
            var context = reportViewServiceClient.UpdateReportViewInfo(userContext, editingContextId, configuration, currentPageIndex, viewOutputType);
             
            var reportViewResult = context.ReportViewResult;             

            ViewData["outputMode"] = outputMode;
            ViewData["reportId"] = reportId;
            ViewData["folderId"] = folderId;
            
            List<Dictionary<String, Object>> serializedData = new List<Dictionary<string, object>>();
            List<ReportViewerCellColoring> reportViewerCellColoring = new List<ReportViewerCellColoring>();
            List<ReportViewerCellColoring> rowColoring = new List<ReportViewerCellColoring>();

            int rowIndex = 0;
            
            foreach (var row in reportViewResult.Rows)
            {
                bool isFirstColumn = true;
                bool anyEntityActionsInColumns = false;
                bool anyNonEmptyColumns = false;
                Dictionary<String, Object> rowData = new Dictionary<string, object>();

                foreach (var cell in row.Data)
                {
                    // A DateTime value is formatted only when a configured column has the same
                    // field name. A DateTime cell with no such column gets no entry in the row.
                    if (cell.OutputValue != null && cell.OutputValue is DateTime)
                    {
                        foreach (var columnProperties in context.Configuration.Columns)
                        {
                            if (columnProperties.FieldName == cell.Name)
                            {
                                rowData[cell.Name] = DateTimeFormatting(Convert.ToDateTime(cell.OutputValue), DateTimeFormat.TimeDayMonthDayOfWeek);
                                break;
                            }
                        }   

                    }
                    else
                    {
                        // Null values become empty strings. A later cell with the same name
                        // overwrites an earlier one.
                        rowData[cell.Name] = cell.OutputValue ?? String.Empty;
                    }



                }

                // A cell named "id" takes precedence. Otherwise the id is the instance id plus the
                // first entity action's EntityID with spaces, slashes, braces and dots removed:
                // instance "grid1" and EntityID "{ab.c}" give "grid1_abc", and no actions give
                // "grid1_".
                if (!rowData.Keys.Contains("id"))
                {
                    rowData.Add("id", String.Format("{0}_{1}", instanceID, (row.EntityActions != null && row.EntityActions.Count() > 0 ? row.EntityActions[0].EntityID : "")).Replace(" ", "").Replace("/","").Replace("\\","").Replace("{","").Replace("}","").Replace(".",""));
                }
                // Entity actions are stored as a JSON string with ISO dates inside the row; a null
                // action list serializes as "null".
                var actions = JsonConvert.SerializeObject(row.EntityActions, new JsonConverter[] { new IsoDateTimeConverter() });
                rowData.Add("_actions", actions);
                rowData.Add("_preview", row.PreviewText);

                serializedData.Add(rowData);

                // Each cell color becomes one entry tied to its row id and column name. An entry
                // is added even when OutputValue is null, with all four colors left unset.
                foreach (var cellColor in row.CellColors)
                {
                    var rowColor = new ReportViewerCellColoring();
                    rowColor.RowID = rowData["id"].ToString();
                    rowColor.ColumnName = cellColor.Name; 
                    if (cellColor.OutputValue != null)
                    {

                        // OutputValue is cast to ReportColors, and each present color name is
                        // converted by getSixDigitHexColorCode.
                        if (((ReportColors)cellColor.OutputValue).Background != null)
                            rowColor.BackGroundColor = getSixDigitHexColorCode(((ReportColors)cellColor.OutputValue).Background.ColorName);
                        if (((ReportColors)cellColor.OutputValue).SelectedBackground != null)
                            rowColor.BackGroundSelectedColor = getSixDigitHexColorCode(((ReportColors)cellColor.OutputValue).SelectedBackground.ColorName);
                        if (((ReportColors)cellColor.OutputValue).Foreground != null)
                            rowColor.ForeGroundColor = getSixDigitHexColorCode(((ReportColors)cellColor.OutputValue).Foreground.ColorName);
                        if (((ReportColors)cellColor.OutputValue).SelectedForeground != null)
                            rowColor.ForeGroundSelectedColor = getSixDigitHexColorCode(((ReportColors)cellColor.OutputValue).SelectedForeground.ColorName);
                    
                    }
                    reportViewerCellColoring.Add(rowColor);

                }
                // Row colors produce one entry per row with no column name, kept in a list
                // separate from the cell colors.
                if (row.RowColors != null)
                {
                    var rowColor = new ReportViewerCellColoring();
                    rowColor.RowID = rowData["id"].ToString();
                    if (row.RowColors.Background != null)
                        rowColor.BackGroundColor = getSixDigitHexColorCode(row.RowColors.Background.ColorName);
                    if (row.RowColors.SelectedBackground != null)
                        rowColor.BackGroundSelectedColor = getSixDigitHexColorCode(row.RowColors.SelectedBackground.ColorName);
                    if (row.RowColors.Foreground != null)
                        rowColor.ForeGroundColor = getSixDigitHexColorCode(row.RowColors.Foreground.ColorName);
                    if (row.RowColors.SelectedForeground != null)
                        rowColor.ForeGroundSelectedColor = getSixDigitHexColorCode(row.RowColors.SelectedForeground.ColorName);
                    rowColoring.Add(rowColor);
                }

                rowIndex++;
            }

            var pagesize = reportViewResult.PageCount ;
            var datasourceReal = serializedData.ToArray();

            // currentPage turns the 0-based index from the service back into the 1-based number
            // the client sent.
            var model =new
            {
                pages=reportViewResult.PageCount,
                currentPage=reportViewResult.PageIndex+1,
                rows=reportViewResult.RowCount,
                data = datasourceReal,
                pageSize = pagesize,                
                rowcoloring = reportViewerCellColoring,
                grouprowcoloring = rowColoring               
            };

            // AllowGet lets this JSON be returned to GET requests, which MVC JSON results refuse
            // by default.
            return new DecisionsJsonResult() { Data = model, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }
    }
}
