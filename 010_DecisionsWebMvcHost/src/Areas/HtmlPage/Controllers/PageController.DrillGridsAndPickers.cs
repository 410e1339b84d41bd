/*
 * Turns report and tile data into JSON grid pages, and builds the report pickers.
 * ShowReportForDataPointChart and DisplayGridPageForTile follow the same path: read paging from
 * the query string, ask a new ReportViewServiceClient for rows, flatten each row into a dictionary
 * with added id, _actions and _preview entries, and return paging totals with a context ID the
 * client sends back on its next call. DisplayReportView and GetReportsForSuggestion both go
 * through GetReportForTree, which fetches the report tree and prunes or extends it from a JSON
 * array of source keywords. Every action takes its user context from the current
 * DecisionsIdentity.
 */
using Decisions.Web.Security;
using TorveNor.Design.Report.Matrix;
using TorveNor.Design.Report.Service;
using TorveNor.Design.Report.Service.Comunication;
using TorveNor.Design.Report.Tiles;
using TorveNor.ServiceLayer.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {
        /// <summary>
        /// Paging comes from the "page" and "rows" query string keys, not from the method
        /// parameters. The 1-based page becomes a 0-based index through Math.Max(0, pageNumber -
        /// 1), so page=3 gives index 2 and page=0 or page=-4 gives index 0.
        /// </summary>
        public JsonResult ShowReportForDataPointChart(String id ,String reportId, String folderId, String reportContextId, Boolean useMatrixAsSource = false, String reportSearchKey = "",String instanceId = "", string sidx = "", string sord = "", string searchString = "")
        {

            bool search = false;
            if (!String.IsNullOrEmpty(reportSearchKey))
            {
                search = true;
            }
            // The cast throws InvalidCastException when the identity is not a DecisionsIdentity.
            AbstractUserContext userContext = ((DecisionsIdentity) User.Identity).UserContext;

            ReportViewServiceClient client = new ReportViewServiceClient();
            int pageNumber = 1;
            int pageSize = 0;
            int searchLevel = 0;

            if (Request.QueryString.AllKeys.Contains("page"))
            {
                // A failed TryParse sets its out value to 0, so the reset is needed to keep the
                // default of page 1 for a value such as "abc".
                if (!Int32.TryParse(Request.QueryString.Get("page"), out pageNumber))
                {
                    pageNumber = 1;
                }
            }

            if (Request.QueryString.AllKeys.Contains("rows"))
            {
                if (!Int32.TryParse(Request.QueryString.Get("rows"), out pageSize))
                {
                    pageSize = 0;
                }
            }


            ReportViewConfiguration viewInfo = new ReportViewConfiguration();

            // Built with an empty configuration. It gives the context ID, the group count and the
            // unfiltered rows that are used when no data point matches.
            var viewContext = client.BuildReportViewInfo(userContext, reportId, folderId, null, null, viewInfo,
                Math.Max(0, pageNumber - 1), ReportTextOutputType.Html);

            Output dataSource = null;

            // The matrix source is computed from the incoming reportContextId and is searched only
            // at level 1. The aggregation source is searched down to the group depth, so with 2
            // groups, points at levels 1 and 2 are compared and deeper points are skipped.
            if(useMatrixAsSource)
            {
                dataSource = client.ComputeReportViewInfoMatrix(userContext, reportContextId);
                searchLevel = 1;
            }
            else
            {
                dataSource = viewContext.ReportAggregationData;
                searchLevel = viewContext.Configuration.Groups.Count();
            }

            IntersectionData searchResult = null;
            
            // GetName reports each point's depth back through the ref argument. The first point
            // whose name equals reportSearchKey wins, and searchResult stays null when none does.
            foreach (var dataPoint in dataSource.IntersectionData)
            {
                int dataPointLevel = 1;
                String name = GetName(dataPoint.Row, ref dataPointLevel, "",-1);
                if (dataPointLevel > searchLevel ) continue;

                if (name == reportSearchKey)
                {
                    searchResult = dataPoint;
                    break;
                }           

            }
            
            ReportViewResult viewResult = null;
            ReportViewContext tile = null;
            // On a match, the intersection's rows are loaded for the same page index from the
            // view's context. The returned context ID replaces reportContextId, so the client
            // continues from the narrowed context rather than the one it sent.
            if(searchResult != null)
            {
                 tile = client.LoadReportIntersectionData(userContext, viewContext.ContextId, Math.Max(0, pageNumber - 1),
                                                        ReportTextOutputType.Html, searchResult, false);
                viewResult = tile.ReportViewResult;
                reportContextId = tile.ContextId;
            } else
            {
                viewResult = viewContext.ReportViewResult;
                reportContextId = viewContext.ContextId;
            }
            
            List<Dictionary<String, Object>> rows = new List<Dictionary<string, object>>();


            int index = 0;
            // Cells are keyed by column name, a later cell with the same name overwrites an
            // earlier one, and null values become empty strings. A row passes the filter when any
            // cell's text contains searchString, ignoring case. An empty or whitespace
            // searchString keeps every row.
            foreach (var row in viewResult.Rows)
            {
                bool add = true;
                bool found = false;
                Dictionary<String, Object> dictionary = new Dictionary<string, object>();
                foreach (var pair in row.Data)
                {
                    if (!String.IsNullOrWhiteSpace(searchString)
                        && pair.OutputValue != null
                        && pair.OutputValue.ToString().IndexOf(searchString, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        found = true;
                    }

                    dictionary[pair.Name] = pair.OutputValue ?? string.Empty;                    
                }

                if (String.IsNullOrWhiteSpace(searchString) || found)
                {
                    // The id is instanceId plus the first action's EntityID, with spaces, slashes,
                    // backslashes, braces and dots removed. For example, "g1" and "{a.b}" give
                    // "g1ab". Rows without actions get a fresh GUID, so their id changes on every
                    // request. A column already named id, _actions or _preview makes Add throw
                    // ArgumentException.
                    dictionary.Add("id", String.Format("{0}{1}",instanceId, (row.EntityActions == null || row.EntityActions.Count() == 0) ? Guid.NewGuid().ToString() : row.EntityActions[0].EntityID).
                        Replace(" ", "").
                        Replace("/", "").
                        Replace("\\","").
                        Replace("{", "").
                        Replace("}", "").
                        Replace(".", ""
                        ));

                    // _actions holds a JSON string with ISO dates nested inside the outer JSON, so
                    // the client has to parse it a second time.
                    var jsonActions = JsonConvert.SerializeObject(row.EntityActions, new IsoDateTimeConverter());
                    dictionary.Add("_actions",jsonActions);

                    dictionary.Add("_preview", row.PreviewText);
                    rows.Add(dictionary);
                }

            }



            // Paging totals come from the view that gave the rows (the intersection's when one
            // matched), before searchString narrows them. So total, page and records do not
            // reflect the filtered row count.
            dynamic result = new
            {
                total = viewResult.PageCount,
                page = viewResult.PageIndex + 1,
                records = viewResult.RowCount,
                rows = rows.ToArray(),
                reportContextId = reportContextId
            };

            // AllowGet is needed for the JSON to be returned to GET requests.
            return new DecisionsJsonResult()
            {
                Data = result,
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        /// <summary>
        /// TileType must equal the Name of one of the context's tiles. Otherwise selectedTile is
        /// null and reading selectedTile.Id throws NullReferenceException.
        /// </summary>
        public JsonResult DisplayGridPageForTile(String reportId, String folderId, String TileId, String TileName, String TileType, String reportContextId, String instanceId = "", string sidx = "", string sord = "", string searchString = "")
        {
            AbstractUserContext userContext = ((DecisionsIdentity)User.Identity).UserContext;

            ReportViewServiceClient client = new ReportViewServiceClient();
            int pageNumber = 1;
            int pageSize = 0;

            if (Request.QueryString.AllKeys.Contains("page"))
            {
                if (!Int32.TryParse(Request.QueryString.Get("page"), out pageNumber))
                {
                    pageNumber = 1;
                }
            }

            if (Request.QueryString.AllKeys.Contains("rows"))
            {
                if (!Int32.TryParse(Request.QueryString.Get("rows"), out pageSize))
                {
                    pageSize = 0;
                }
            }


            ReportViewConfiguration viewInfo = new ReportViewConfiguration();

            // This view context is used only for column date formats. It is always built for page
            // index 0, whatever "page" was requested.
            var viewContext = client.BuildReportViewInfo(userContext, reportId, folderId, null, null, viewInfo, 0,
                  ReportTextOutputType.Chart_Plot);

            // Tiles are looked up in the incoming reportContextId, not in the view context built
            // above.
            Tile[] tiles = client.GetTiles(userContext, reportContextId);


            Tile selectedTile = null;
            selectedTile = tiles.FirstOrDefault(x => x.Name == TileType);

            // A null TileName is passed to the service as an empty string.
            if(String.IsNullOrEmpty(TileName))
            {
                TileName = "";
            }

            var tileReportInfo = client.LoadReportTileData(userContext,reportContextId,Math.Max(0, pageNumber - 1), ReportTextOutputType.Html,selectedTile.Id,TileName);
            
            var viewResult = tileReportInfo.ReportViewResult;

            List<Dictionary<String, Object>> rows = new List<Dictionary<string, object>>();


            foreach (var row in viewResult.Rows)
            {
                bool add = true;
                bool found = false;
                Dictionary<String, Object> dictionary = new Dictionary<string, object>();
                // The index restarts for each row and pairs the i-th cell with
                // Configuration.Columns[i]. This requires row.Data to list its cells in the same
                // order as the configured columns.
                int index = 0;
                foreach (var pair in row.Data)
                {
                    if (!String.IsNullOrWhiteSpace(searchString)
                        && pair.OutputValue != null
                        && pair.OutputValue.ToString().IndexOf(searchString, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        found = true;
                    }
                    // DateTime cells are sent as text in their column's format, while other values
                    // keep their own type for serialization.
                    if (pair.OutputValue != null && pair.OutputValue is DateTime)
                    {
                        dictionary[pair.Name] = DateTimeFormatting(Convert.ToDateTime(pair.OutputValue), viewContext.Configuration.Columns[index].DateTimeFormat);
                    } 
                    else 
                    {
                        dictionary[pair.Name] = pair.OutputValue ?? string.Empty;
                    }
                   
                    index++;
                }

                if (String.IsNullOrWhiteSpace(searchString) || found)
                { 
                    // Unlike the data point grid, rows without actions get just instanceId, so
                    // several such rows on a page share one id. For example, instanceId "t1" gives
                    // "t1" for each of them.
                    dictionary.Add("id", String.Format("{0}{1}",instanceId, (row.EntityActions == null || row.EntityActions.Count() == 0) ? "" : row.EntityActions[0].EntityID).
                    Replace(" ", "").
                    Replace("/", "").
                    Replace("\\", "").
                    Replace("{", "").
                    Replace("}", "").
                    Replace(".", "")); 

                    var jsonActions = JsonConvert.SerializeObject(row.EntityActions, new IsoDateTimeConverter());
                    dictionary.Add("_actions", jsonActions);

                    dictionary.Add("_preview", row.PreviewText);
                    rows.Add(dictionary);
                }

            }

            
            // Sorting covers only the current page after filtering, by the sidx column in the sord
            // direction. An empty sidx keeps the service's order.
            Array rowsArray = rows.ToArray();
            if (!string.IsNullOrEmpty(sidx))
            {
                Array.Sort(rowsArray, new RowCollectionComparer(sord, sidx));
            }
            // The returned context ID is the tile load's, which the client passes back for later
            // pages.
            dynamic result = new
            {
                total = viewResult.PageCount,
                page = viewResult.PageIndex + 1,
                records = viewResult.RowCount,
                rows = rowsArray,
                reportContextId = tileReportInfo.ContextId
            };

            return new DecisionsJsonResult()
            {
                Data = result,
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }


        /// <summary>
        /// Stores the picker settings in ViewBag under the key names shown, with hideHeader stored
        /// as HideSilverPartHeader, then renders _ReportViewPicker over the pruned report tree.
        /// </summary>
        public ActionResult DisplayReportView(string instanceID, string defaultReportId, string defaultFolderId, string currentFolderID, string componentId, string displayViewType, string selectedPickerReportSource, bool allowReportSelection = true, string outPutOption = "Grid", bool hideHeader = false)
        {

            ReportForTree[] element = GetReportForTree(defaultReportId, defaultFolderId, currentFolderID, selectedPickerReportSource);
            
            ViewBag.DefaultReportID = defaultReportId;
            ViewBag.InsatnceID = instanceID;
            ViewBag.FolderID = currentFolderID;
            ViewBag.DisplayViewType = displayViewType;
            ViewBag.OutPutOption = outPutOption;
            ViewBag.AllowReportSelection = allowReportSelection;
            ViewBag.HideSilverPartHeader = hideHeader;
            ViewBag.ComponentID = componentId;
            return View("_ReportViewPicker", element);
        }
        /// <summary>
        /// selectedPickerReportSource is a JSON string array such as ["Default","Root"], matched
        /// exactly and case-sensitively. The current folder entry stays only when it is the default
        /// folder or "Current" is listed. The default folder entry stays only when "Default" is
        /// listed. "Root" adds an "All Folders" node. With no array, both folder entries are
        /// removed when the folders differ, and only the default entry is removed when they are the
        /// same.
        /// </summary>
        private ReportForTree[] GetReportForTree(string defaultReportId, string defaultFolderId, string currentFolderID, string selectedPickerReportSource)
        {
            AbstractUserContext userContext = ((DecisionsIdentity)User.Identity).UserContext;
            ReportViewServiceClient client = new ReportViewServiceClient();

            
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            String[] reportSource = null;
            if (!string.IsNullOrEmpty(selectedPickerReportSource))
            {
                reportSource = serializer.Deserialize<String[]>(selectedPickerReportSource);
            }


            ReportForTree[] element = client.GetReportsForTree(userContext, defaultReportId, defaultFolderId, currentFolderID, false, true, false, null, null, null);

            List<ReportForTree> list = new List<ReportForTree>(element);

            // When no entry has that Id, FirstOrDefault yields null and no entry with that Id is
            // removed.
            if (defaultFolderId != currentFolderID && (reportSource == null || !reportSource.Contains("Current")))
            {
                ReportForTree reportElement = element.FirstOrDefault(item => item.Id == currentFolderID);
                list.Remove(reportElement);
            }

            if (reportSource == null || !reportSource.Contains("Default"))
            {
                ReportForTree reportElement = element.FirstOrDefault(item => item.Id == defaultFolderId);
                list.Remove(reportElement);
            }

            if (reportSource != null)
            {
                if (reportSource.Contains("Root"))
                {


                    // Requests the folder tree from the root by passing a null folder, and wraps
                    // it as the children of a synthetic node that has no Id.
                    var rootFolder = client.GetFolderReportsForTree(userContext, null, false, null, null);

                    var folderReport = new ReportForTree()
                    {
                        Name = "All Folders",
                        Children = rootFolder
                    };

                    list.Add(folderReport);

                }

            }


            return list.ToArray();
        }
        
        /// <summary>
        /// Flattens the tree one level for suggestions. Top-level non-default reports are kept, and
        /// any other top-level entry contributes its direct children that are non-default reports.
        /// Deeper levels are never visited. Entries whose runtime type is a subclass of
        /// ReportForTree are skipped.
        /// </summary>
        public JsonResult GetReportsForSuggestion(string defaultReportId, string defaultFolderId, string currentFolderID, string selectedPickerReportSource)
        {
            var result = GetReportForTree(defaultReportId, defaultFolderId, currentFolderID, selectedPickerReportSource);
            List<ReportForTree> searchResult = new List<ReportForTree>();
            foreach (var item in result)
            {
                if (item == null || item.GetType() != typeof (ReportForTree)) continue;
                if (!item.IsDefault &&  item.IsReport)
                {
                    searchResult.Add(item);
                }
                else if (item.Children.Length > 0)
                {                    
                    searchResult.AddRange(IncludeInSearchResult(item.Children).ToList());                                
                }
            }

            // Sorting by name before grouping by Id keeps, for each Id, the entry with the
            // alphabetically first name. For example, "B" and "A" sharing Id r1 leave "A".
            result = searchResult.OrderBy(item => item.Name).ToArray();
            result =  result.GroupBy(report => report.Id).Select(r=>r.First()).ToArray();
            return new DecisionsJsonResult()
            {
                Data = result.ToArray(),
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };

        }

        /// <summary>
        /// Filters a single level to non-default report entries, without recursing into their
        /// children.
        /// </summary>
        private ReportForTree[] IncludeInSearchResult(ReportForTree[] element)
        {
            element = element.Where(item => !item.IsDefault && item.IsReport).ToArray();    
            return element; 
        }


        /// <summary>
        /// Passes the three entity strings unchanged to the _TagPicker view through ViewData.
        /// </summary>
        public ActionResult DisplayTagPicker(String entityTypeName, String entityId, String entityType)
        {

            this.ViewData["EntityTypeName"] = entityTypeName;
            this.ViewData["EntityId"] = entityId;
            this.ViewData["EntityType"] = entityType;
            return View("_TagPicker");
        }
    }
}
