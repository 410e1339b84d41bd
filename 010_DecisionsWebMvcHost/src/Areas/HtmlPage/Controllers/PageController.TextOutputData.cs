/*
 * Turns a report view request into text output rows for the "_TextOutputData" view. The action
 * takes one of three paths: a tile drill, an intersection drill, or a plain refresh. Each path
 * calls the report view service client with the caller's user context and the model's report view
 * context id. The returned text output can then be narrowed by a case-insensitive search term
 * before it is packed into an expando object for the view. The helpers walk a dimension's parent
 * chain to find a name at a given depth, and select rows whose ancestry reaches a name at an exact
 * level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using TorveNor.Design.Report;
using TorveNor.Design.Report.Comunication;
using TorveNor.Design.Report.Matrix;
using TorveNor.Design.Report.Service;
using TorveNor.Design.Report.Service.Comunication;
using TorveNor.Design.Report.Tiles;
using Decisions.Web.Security;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {
        #region Action Methods

        public ActionResult GetTextOutputReportData(TextOutputModel textModel)
        {
            // The cast assumes the request identity is a DecisionsIdentity; any other identity
            // type throws InvalidCastException here.
            TorveNor.ServiceLayer.Utilities.AbstractUserContext user = ((DecisionsIdentity)User.Identity).UserContext;
            ReportViewServiceClient client = new ReportViewServiceClient();
            // Enum.Parse is case-sensitive and throws if outputMode is null or not a member name
            // of ReportTextOutputType.
            ReportTextOutputType mode = (ReportTextOutputType)Enum.Parse(typeof(ReportTextOutputType), textModel.outputMode);
            ReportViewConfiguration config = new ReportViewConfiguration();
            config.RowsPerPage = textModel.rowPerPage;
            // The incoming page index is one-based and is converted to zero-based, so 3 becomes 2;
            // 0 and negative values pass through unchanged.
            if (textModel.pageIndex > 0)
            {
                textModel.pageIndex = textModel.pageIndex - 1;
            }

            ReportViewContext reportViewResult = null;
            if (textModel.isDrillForTile && textModel.isDrill && !string.IsNullOrEmpty(textModel.tileType))
            {
                Tile[] tiles = client.GetTiles(user, textModel.reportViewContext);
                // The tile is matched by the runtime type name of its TileDataInformation, and the
                // first match wins.
                Tile currentTile = tiles.FirstOrDefault(tile => tile.TileDataInformation.GetType().Name == textModel.tileType);
                // A missing search key is sent to the service as an empty string rather than null.
                if (string.IsNullOrEmpty(textModel.reportSearchKey)) textModel.reportSearchKey = "";
                if (currentTile != null)
                    reportViewResult = client.LoadReportTileData(user, textModel.reportViewContext, 0, mode, currentTile.Id, textModel.reportSearchKey);
            }
            else if (textModel.isDrill)
            {
                Output reportAggregation = null;
                IntersectionData matchIntersactionData = new IntersectionData();
                // Without an id, matchIntersactionData stays a freshly constructed
                // IntersectionData and is passed to the load call as it is.
                if (!string.IsNullOrWhiteSpace(textModel.id))
                {
                    // gets drilled table
                    String[] rowColsIds= textModel.id.Split('_');
                    // An id with no underscore, such as "5", is matched against row names using
                    // reportSearchKey. An id such as "3_7" is read as row id 3 and column id 7,
                    // and any further parts are ignored.
                    if (rowColsIds.Length <= 1)
                    {
                        if (textModel.useMatrixAsSource)
                        {
                            reportAggregation = client.ComputeReportViewInfoMatrix(user, textModel.reportViewContext);
                        }
                        else
                        {
                            // Math.Max keeps a negative page index from reaching the service. The
                            // newly built context id replaces the model's, so the intersection
                            // load below runs against this context.
                            ReportViewContext context = client.BuildReportViewInfo(user, textModel.reportId, textModel.folderId, null, null, config, Math.Max(0, textModel.pageIndex), ReportTextOutputType.Matrix);
                            reportAggregation = context.ReportAggregationData;
                            textModel.reportViewContext = context.ContextId;
                        }
                        // The first row whose name equals reportSearchKey is taken; if none
                        // matches, the empty IntersectionData remains.
                        foreach (IntersectionData item in reportAggregation.IntersectionData)
                        {
                            if (item.Row.Name == textModel.reportSearchKey)
                            {
                                matchIntersactionData = item;
                                break;
                            }
                        }
                    }
                    else
                    {
                        reportAggregation = client.ComputeReportViewInfoMatrix(user, textModel.reportViewContext);
                        MatrixView matrixView = new MatrixView();
                        matrixView.PrepareData(reportAggregation);
                        // The loop does not break, so if several cells match, the last one is
                        // used.
                        foreach (CellInfo cell in matrixView.MatrixInfo.Cells)
                        {
                            if ((cell.OwningRow.Id.ToString() == rowColsIds[0]) && (cell.OwningColumn.Id.ToString() == rowColsIds[1]))
                            {
                                matchIntersactionData = cell.IntersectionData;
                            }
                        }
                    }
                }
                // This switches on the raw string, not the parsed mode, so any value other than
                // "Blurb" or "Text" loads the List output.
                switch (textModel.outputMode)
                {
                    case "Blurb":
                        reportViewResult = client.LoadReportIntersectionData(user, textModel.reportViewContext, 0, ReportTextOutputType.Blurb, matchIntersactionData, textModel.useMatrixAsSource);
                        break;
                    case "Text":
                        reportViewResult = client.LoadReportIntersectionData(user, textModel.reportViewContext, 0, ReportTextOutputType.Text, matchIntersactionData, textModel.useMatrixAsSource);
                        break;
                    default:
                        reportViewResult = client.LoadReportIntersectionData(user, textModel.reportViewContext, 0, ReportTextOutputType.List, matchIntersactionData, textModel.useMatrixAsSource);
                        break;
                }
            }
            else
            {
                // Unlike the matrix build above, the refresh receives the page index without
                // clamping.
                reportViewResult = client.RefreshReportData(user, textModel.reportViewContext, config, textModel.pageIndex, mode);
            }

            // reportViewResult is null when a tile drill finds no matching tile, and no text output
            // is then produced.
            var result = reportViewResult != null ? reportViewResult.ReportViewResult : new ReportViewResult { TextOutput = new ReportTextOutput[0] };
            ReportTextOutput[] output = result.TextOutput;

            // An item is kept if its aggregation name or data part name contains the term, or if
            // any non-null row has a non-null cell whose aggregation name, data value or data part
            // name contains it. Every comparison lower-cases both sides with ToLower.
            if (!string.IsNullOrWhiteSpace(textModel.searchString))
            {
                output = result.TextOutput.Where(textOuput =>
                {
                    string searchFilterStringLower = textModel.searchString.ToLower();
                    return ((textOuput.AggregationName != null && textOuput.AggregationName.ToLower().Contains(searchFilterStringLower)) ||
                    ((textOuput.DataPartName != null) && textOuput.DataPartName.ToLower().Contains(searchFilterStringLower))) ||
                        (((textOuput.Rows != null) && textOuput.Rows.Length > 0) && textOuput.Rows
                        .Where(row => row != null && row.Cells
                            .Where(cell => cell != null &&
                            ((cell.AggregationName != null && cell.AggregationName.ToLower().Contains(searchFilterStringLower)) ||
                            (cell.DataValue != null && cell.DataValue.ToLower().Contains(searchFilterStringLower)) ||
                            (cell.DataPartName != null && cell.DataPartName.ToLower().Contains(searchFilterStringLower))))
                                .ToArray().Length > 0).ToArray().Length > 0);
                }).ToArray();
            }

            // An ExpandoObject serves as the view model, so the view reads Items, groupNo,
            // instanceId and folderId dynamically.
            dynamic viewBag = new System.Dynamic.ExpandoObject();
            viewBag.Items = output;
            viewBag.groupNo = textModel.groupNo;
            viewBag.instanceId = textModel.instanceID;
            viewBag.folderId = textModel.folderId;

            return View("_TextOutputData", viewBag);
        }

        /// <summary>
        /// ChildActionOnly limits this action to calls from inside another view, such as
        /// Html.Action; a direct request is rejected.
        /// </summary>
        [ChildActionOnly]
        public ActionResult ShowSilverlight(string folderId, string pageName)
        {
            ViewBag.FolderId = folderId;
            ViewBag.PageName = pageName;
            return PartialView("SilverlightPageView");
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Climbs the Parent chain, adding one to atLevel per step, and returns the name where it
        /// stops. It stops at the root, at maxlevel (-1 means no limit), or at a dimension named
        /// dName (an empty dName disables this check). Example: starting at level 1 on C, whose
        /// parent is B, whose parent is A, with dName "B": it returns "B" and leaves atLevel at 2.
        /// </summary>
        string GetName(DataDimension dataDimension, ref int atLevel, string dName = "", int maxlevel = -1)
        {
            if (dataDimension.Parent == null || (maxlevel != -1 &&  maxlevel == atLevel))
                return dataDimension.Name;

            if (dName != "" && dataDimension.Name == dName)
                return dataDimension.Name;

            atLevel++;
            var type = dataDimension.GetType();
            var prop = type.GetProperties().Where(p=>p.Name == "Parent");
            // Parent is read through reflection on the runtime type rather than through the
            // declared property.
            return GetName(prop.FirstOrDefault().GetValue(dataDimension,null) as DataDimension, ref atLevel, dName, maxlevel);
        }

        /// <summary>
        /// Keeps the items whose row's ancestor walk ends on name at exactly maxlevel. With name
        /// "B" and maxlevel 2, a row C under B is kept, while D under C under B ends at level 3 and
        /// is dropped.
        /// </summary>
        IntersectionData[] GetDuplicateRows(IntersectionData[] datas, string name, int maxlevel)
        {
            List<IntersectionData> result = new List<IntersectionData>();
            foreach (var item in datas)
            {
                
                // Starting at 1 counts the row itself as level 1.
                int level = 1;
                if(GetName(item.Row, ref level, name).Equals(name) && (level == maxlevel))
                {
                    result.Add(item);
                }
                    
            }
            return result.ToArray();
        }
        #endregion
    }
}
