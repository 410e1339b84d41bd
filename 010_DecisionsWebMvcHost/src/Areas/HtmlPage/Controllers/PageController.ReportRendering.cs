/*
 * Prepares report views for MVC pages: tile drill-down placeholders, a text-only mobile viewer,
 * the report viewer partial, a month calendar grid and a component model for the full viewer.
 * Several actions only copy request values into ViewData or ViewBag and return a named view.
 * RenderReportPartial and RenderCalanderView call the shared ServiceHolder.ReportViewServiceClient
 * with the current user context. RenderReportPartial writes the returned context id back into its
 * model, and a model that carries that id takes the update branch instead of building a new
 * context.
 */
using Decisions.Web.Mvc.Host.AjaxModels;
using Decisions.Web.Mvc.Host.Areas.Report.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using TorveNor.Design.Report.Service;
using TorveNor.Design.Report.Service.Comunication;
using Welnotec.Components.Page.ReportViewer;
using Decisions.Web.Security;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.ServiceHelpers;
using TorveNor;
using Decisions.Mobile.Silverlight.ComponentData.Report.Tiles;
using TorveNor.Utilities;
using Welnotec.Components.Base;
using Welnotec.Components.Page.RichMenu;
using Welnotec.Components.Page.TileDeck;
using Welnotec.Controls;
using System.IO.Compression;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using Calendar = TorveNor.Design.Report.Calendar;
using System.Globalization;
using TorveNor.Utilities.ServiceLocator;
using DecisionsWebMVCHostClient.Factories.AbstractFactory;
using Decisions.Mobile.Silverlight.ComponentData.Report.Datagrid;
namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {
        /// <summary>
        /// No service call happens here; the parameters go into ViewData for _ReportForTileView,
        /// and componentId is stored under both "componentId" and "instanceId". Omitted values fall
        /// back to an empty grouping list, "NoSort" and "Grid".
        /// </summary>
        public ActionResult RenderReportForTile(String TileId, string TileName, String ReportId, String FolderId, String TileType, string reportContextId,string componentId, string groupingFields ="", String SortStyle = "NoSort", String DrillMode = "Grid")
        {
            ViewData["TileId"] = TileId;
            ViewData["TileName"] = TileName;
            ViewData["ReportId"] = ReportId;
            ViewData["FolderId"] = FolderId;
            ViewData["TileType"] = TileType;
            ViewData["reportContextId"] = reportContextId;
            ViewData["SortStyle"] = SortStyle;
            ViewData["componentId"] = componentId;
            ViewData["GroupingByFields"] = groupingFields;
            ViewData["instanceId"] = componentId;
            ViewData["DataDrillViewMode"] = DrillMode;
            return View("_ReportForTileView");
        }

        public ActionResult RenderReportForTileMobile(TileDrillDownModel tileDrillDownModel)
        {
            // The viewer part is limited to the "Text" view and uses the tile's report and folder
            // as its defaults.
            ReportViewerPart reportViewerPart = new ReportViewerPart()
            {
                DefaultReportID = tileDrillDownModel.ReportId,
                DefaultFolderID = tileDrillDownModel.FolderId,
                SelectedReportViews = new[] { "Text" }
            };
            // SupportedModes reuses the part's one-element array, so the partial sees "Text" as
            // the only mode.
            ReportViewerPartCompactModel model = new ReportViewerPartCompactModel(reportViewerPart)
            {
                Mode = "Text",
                SupportedModes = reportViewerPart.SelectedReportViews,
                TileDrillDownModel = tileDrillDownModel
            };
            return View("_ReportViewerPartial", model);
        }
        /// <summary>
        /// A report context is obtained in one of three ways, in order of priority: update an
        /// existing context by ContextId, build one from ReportId, or build one from the part's
        /// DefaultReportID. If none of these ids is set, context stays null and the model is
        /// rendered with HasRuntimeFilters false and its other fields unchanged.
        /// </summary>
        public ActionResult RenderReportPartial(ReportViewerPartCompactModel reportViewerPartCompact)
        {
            // The model is deserialized before any of its ids or its ReportViewerPart are read
            // below.
            reportViewerPartCompact.Desirialize();

            // The same fresh default configuration, 0 and Html output type are passed to whichever
            // service call runs.
            ReportViewConfiguration configuration = new ReportViewConfiguration();
            ReportViewContext context = null;

            ReportViewServiceClient service = ServiceHolder.ReportViewServiceClient;
            if (!string.IsNullOrEmpty(reportViewerPartCompact.ContextId))
            {
                context = service.UpdateReportViewInfo(
                    UserContextHolder.GetCurrentUserContext(),
                    reportViewerPartCompact.ContextId,
                    configuration,
                    0,
                    ReportTextOutputType.Html);
            }
            else
            {
                // A context is built only when no ContextId was supplied.
                if (!string.IsNullOrEmpty(reportViewerPartCompact.ReportId))
                {
                    context = service.BuildReportViewInfo(
                        UserContextHolder.GetCurrentUserContext(),
                        reportViewerPartCompact.ReportId,
                        reportViewerPartCompact.FolderId,
                        null, 
                        null,
                        configuration,
                        0,
                        ReportTextOutputType.Html);
                }
                else
                {
                    // This fallback takes its report id from the viewer part, but the folder id
                    // still comes from the model.
                    string defaultReportID = reportViewerPartCompact.ReportViewerPart.DefaultReportID;
                    if (!string.IsNullOrEmpty(defaultReportID))
                    {
                        context = service.BuildReportViewInfo(
                           UserContextHolder.GetCurrentUserContext(),
                           defaultReportID,
                           reportViewerPartCompact.FolderId,
                           null,
                           null,
                           configuration,
                           0,
                           ReportTextOutputType.Html);
                    }
                }
            }
            // The null check keeps this from throwing when no context was obtained.
            reportViewerPartCompact.HasRuntimeFilters = context != null && context.HasRuntimeFilters;

            if (context != null)
            {
                reportViewerPartCompact.ReportName = context.ReportName;
                reportViewerPartCompact.ContextId = context.ContextId;

                // All three modes are listed first, and the checks below remove any mode that is
                // not enabled on the part or not offered by the context. For example, with tile
                // view enabled but HasTiles false, only "Text" and "Calendar" remain. "Text" is
                // never removed.
                var supportedModes = new List<string>
                                            {
                                                "Text",
                                                "Tiles",
                                                "Calendar"
                                            };

                if (!reportViewerPartCompact.ReportViewerPart.IsTileViewEnabled || !context.HasTiles)
                {
                    supportedModes.Remove("Tiles");
                }

                if (!reportViewerPartCompact.ReportViewerPart.IsCalendarViewEnabled || !context.HasCalendar)
                {
                    supportedModes.Remove("Calendar");
                }
                // SupportedModes is replaced only when a context exists; otherwise the model keeps
                // the modes it arrived with.
                reportViewerPartCompact.SupportedModes = supportedModes.ToArray();
            }
            return View("_ReportViewerPartial", reportViewerPartCompact);
        }

        public ActionResult RenderCalanderView(string reportContextId, string instanceId, DateTime? date = null)
        {
            // A null date is passed on unchanged when no date was requested.
            CalenderModel calanderModel = date.HasValue ? new CalenderModel(date) : new CalenderModel(null);

            var firstDate = calanderModel.FirstDateOfMonth();
            var monthPreDays = calanderModel.PreviousMonthDays(firstDate);

            DateTime cellDate;

            // The grid steps back by monthPreDays only when firstDate's year and month are later
            // than those of DateTime.MinValue. In the earliest month there is nothing before it,
            // so the grid starts at firstDate. For example, a monthPreDays of 3 starts the grid
            // three days before firstDate.
            if (DateTimeUtilities.CompareYearMonth(firstDate, DateTime.MinValue) > 0)
            {
                cellDate = calanderModel.Calendar.AddDays(firstDate, -monthPreDays);
            }
            else
            {
                cellDate = firstDate;
            }

            // The seven day-title cells take indices 0 to 6. Their numbering lines up with the day
            // cells, which start at 7.
            for (int i = 0; i < 7; i++)
            {
                var dayTitle = DateTimeUtilities.GetShortestDayName(i).ToUpper();
                CalenderDayTitleModel calenderDayTitleModel = new CalenderDayTitleModel(dayTitle, i);
                calanderModel.CalenderDayTitles.Add(calenderDayTitleModel);
            }

            // Records are requested only for the first to the last date of the month, with null as
            // the last argument. Leading and trailing days from the neighbouring months get the
            // same records collection.
            var firstdate = calanderModel.FirstDateOfMonth();
            var lastdate = calanderModel.LastDateOfMonth();

            var records = ServiceHolder.ReportViewServiceClient.GetCalendarForCalendarSummary(UserContextHolder.GetCurrentUserContext(), reportContextId, firstdate, lastdate, null);

            // Cells 7 to 48 give 42 day cells, six weeks of seven, after the seven day-title cells
            // at indices 0 to 6. Each cell gets the current cellDate, which then moves on by one day.
            for (int i = 7; i < 49; i++)
            {
                CalanderDayModel calanderDayModel = new CalanderDayModel(cellDate, i, calanderModel, records);
                calanderModel.CalanderDays.Add(calanderDayModel);
                var maxDate = DateTimeUtilities.DiscardTime(DateTime.MaxValue);
                // cellDate only advances while it is before the last whole day of DateTime.MaxValue,
                // so AddDays never runs past the maximum date. Near that limit the remaining cells
                // keep the same date.
                if (maxDate.HasValue && DateTime.Compare(maxDate.Value, cellDate) > 0)
                {
                    cellDate = calanderModel.Calendar.AddDays(cellDate, 1);
                }
            }
            // The instance and context ids are stored on the model for the calendar view.
            calanderModel.InstanceId = instanceId;
            calanderModel.ContextId = reportContextId;

            return View("Calander.Mobile", calanderModel);
        }
        public ActionResult RenderReport(ReportViewModel model)
        {
            // The viewer part is rebuilt from the model's initial data, and the ids go into
            // ViewBag separately.
            ReportViewerPart reportViewerPart = model.DesirializeFromIntialData();

            ViewBag.ReportID = model.ReportID;
            ViewBag.FolderId = model.FolderId;
            ViewBag.InstanceId = model.InstanceID;
            ViewBag.ComponentId = model.ComponentId;

            // The part is wrapped with null as the second constructor argument.
            TypedSilverlightComponentModel<ReportViewerPart> silverlightModel = new TypedSilverlightComponentModel<ReportViewerPart>(reportViewerPart, null);

            return View("ReportViewerPartView", silverlightModel);
        }

        public ActionResult RenderTileReportView(string TileType, String ReportId, String FolderId, string reportContextId, string componentId, String SortStyle = "NoSort")
        {
            // The user context comes from casting User.Identity to DecisionsIdentity rather than
            // from UserContextHolder, and a new client is created instead of the shared one.
            var userContext = ((DecisionsIdentity)User.Identity).UserContext;
            ReportViewServiceClient service = new ReportViewServiceClient();
            ReportViewConfiguration configuration = new ReportViewConfiguration();
            ReportViewContext context = service.BuildReportViewInfo(userContext, ReportId, FolderId, null, null, configuration, 0, ReportTextOutputType.Tile);
            // Tiles are fetched with the reportContextId passed in by the caller, not with the id
            // of the context built on the line above.
            TorveNor.Design.Report.Tiles.Tile[] tiles = service.GetTiles(userContext, reportContextId);
            TorveNor.Design.Report.Tiles.Tile tile = null;
            // The first tile whose Name equals TileType is chosen. If no tile matches, the view
            // receives a null model.
            tile = tiles.FirstOrDefault(x => x.Name == TileType);

            ViewData["TileType"] = TileType;
            ViewData["SortStyle"] = SortStyle;
            ViewData["ReportId"] = ReportId;
            ViewData["FolderId"] = FolderId;
            ViewData["reportContextId"] = reportContextId;
            ViewData["componentId"] = componentId;

            return View("_PartialTileReportViewer", tile);
        }
    
    }
}
