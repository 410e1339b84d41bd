/*
 * Renders report viewer components for the HTML page host and opens the save-report-definition
 * dialog. RenderReportView rebuilds the viewer part from the model's initial data and reports any
 * failure to the browser as a JavaScript call. For drill-down requests it then adjusts model flags
 * and ViewBag values before choosing between the grid view and a text or blurb viewer.
 * OpenSaveReportDefinitionDialog only copies its arguments into ViewData for the dialog partial.
 */
using Decisions.Web.Mvc.Host.Areas.Report.Models;
using System;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Decisions.Web.Mvc.Host.Filters;
using Decisions.Web.Mvc.Host.Utilities;
using Welnotec.Components.Page.ReportViewer;
using Welnotec.Components.Page.TreeView;
using Welnotec.Site.SitePages.ReportDefn;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using Decisions.DesignerObjects.Net;
using TorveNor.Design.Flow;
using Decisions.Web.Mvc.Host.Helpers;
using TorveNor;
using TorveNor.Data.ORMapper;
using Decisions.Web.Mvc.Host.Models;
using Welnotec.Components.Page.PageManager;
using Welnotec.Components.Page.PanelManager;
using Welnotec.Components.Page.TabManager;

using TorveNor.Design.Flow.CoreSteps.Misc.SilverlightReporting;
using TorveNor.Data.Logging;
using Decisions.DesignerObjects.Net.Page;
using Newtonsoft.Json;
using TorveNor.Design.Flow.Service.SilverlightReporting;
using TorveNor.Design.Tree.Items;
using TorveNor.Design.Tree;
using TorveNor.Data.ORMapper.MappingAttributes;
using Decisions.Web.Mvc.Host.Areas.Report.Controllers;
using Decisions.ReportServer;
using System.Web;
using Welnotec.Core.ReportComponents;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {
        #region Report Viewer

        #region Render Report View
        public ActionResult RenderReportView(ReportViewModel model)
        {
                // The default instance is only a placeholder: it is replaced on success, and on
                // failure the method returns before using it.
                ReportViewerPart part = new ReportViewerPart();

            try
            {
                part = model.DesirializeFromIntialData();
            }
            catch (Exception ex)
            {
                logErrors(ex, "Report Load Error");

                // The message and stack trace are serialized as a JSON object literal and passed
                // as the second argument of the client-side handler.
                var details = new { message = ex.Message, stackTrace = ex.StackTrace };
                String errorRpt = new JavaScriptSerializer().Serialize(details);
                // The instance ID is escaped with JavaScriptStringEncode because it is placed
                // inside single quotes in the generated script.
                return JavaScript("HandleReportError('" + HttpUtility.JavaScriptStringEncode(model.InstanceID) + "'," + errorRpt + ");");
            }


            // Drill requests override the model's own grid setting: text drills force the non-grid
            // path and ReportCell drills force the grid.
            if (model.IsDrillMode)
            {
                //Add viewbag opt.
                switch (model.DataDrillModeType)
                {
                    case DataDrillView.DataDrillText:
                    case DataDrillView.TextCollection:

                        ViewBag.IsDrill = true;
                        ViewBag.reportContextId = model.contextID;
                        ViewBag.id = model.ReportCellIdForDrill;
                        model.IsGridViewEnabled = false;
                        ViewBag.ReportSearchKey = model.ReportSearchKey;
                        // Defaults to reading drill data from the matrix; a non-blank search key
                        // switches this off below.
                        ViewBag.UseMatrixAsSource = true;

                        if (!string.IsNullOrWhiteSpace(model.ReportSearchKey))
                            ViewBag.UseMatrixAsSource = false; //search key present is the search

                        break;

                    case DataDrillView.ReportCell:
                        model.IsGridViewEnabled = true;

                        break;

                }

                // Every drill type, including unlisted ones, loses the save-settings, save-report
                // and group-expander options.
                model.SaveGridSettingsMode = SettingsSaveMode.None;
                model.ShowReportSaveButton = OptionShowMode.None;
                model.ShowGroupExpanderMode = OptionShowMode.None;

            }

            // The grid view receives the raw request model, while the other views receive the
            // deserialized part wrapped in a component model.
            if (model.IsGridViewEnabled)
            {
                return View("_ReportViewer", model);
            }
            else
            {
                ViewBag.ReportID = model.ReportID;

                ViewBag.FolderId = model.FolderId;

                ViewBag.InstanceId = model.InstanceID;
                ViewBag.ComponentId = model.ComponentId;

                ViewBag.IsDrillForTile = model.IsDrillForTile;
                ViewBag.TileType = model.TileType;


                // The second constructor argument is passed as null here.
                TypedSilverlightComponentModel<ReportViewerPart> viewModel = new TypedSilverlightComponentModel<ReportViewerPart>(part, null);
                // Text drills always reach this point because they disabled the grid above. For
                // example, DataDrillText sets DataDrillMode to "Blurb" and TextCollection sets it
                // to "Text", and both use the text output view.
                if (model.IsDrillMode)
                {
                    switch (model.DataDrillModeType)
                    {
                        case DataDrillView.DataDrillText: //32

                            ViewBag.DataDrillMode = "Blurb";
                            return View("_TextOutputReportViewerView", viewModel.ToExpando());

                        case DataDrillView.TextCollection: //64

                            ViewBag.DataDrillMode = "Text";
                            return View("_TextOutputReportViewerView", viewModel.ToExpando());
                    }
                }

                // Reached by non-drill requests and by drill types other than the two text types,
                // so the model's blurb flag picks the view.
                if (model.IsBlurbReportViewer)
                {
                    return View("_BlurbReportViewerView", viewModel.ToExpando());
                }
                else
                    return View("_TextOutputReportViewerView", viewModel.ToExpando());

             
            }
            
        }

    

        #endregion

        /// <summary>
        /// Every argument is stored unvalidated under a ViewData key of the same name for the
        /// dialog view to read. DisplayMode defaults to "OutSide" and DefaultFolderId to an empty
        /// string when they are omitted.
        /// </summary>
        public ActionResult OpenSaveReportDefinitionDialog(string reportId, string defaultReportId, string folderId, string instanceId, string componentId, string allowReportSelection, string outputOption, string reportName, string displayMode = "OutSide", string defaultFolderId = "")
        {
            ViewData["ReportId"] = reportId;
            ViewData["FolderId"] = folderId;
            ViewData["ComponentId"] = componentId;
            ViewData["InstanceId"] = instanceId;
            
            ViewData["ReportName"] = reportName;
            ViewData["AllowReportSelection"] = allowReportSelection;
            ViewData["DisplayMode"] = displayMode;
            ViewData["OutputOption"] = outputOption;
            ViewData["DefaultReportId"] = defaultReportId;
            ViewData["DefaultFolderId"] = defaultFolderId;

            return View("_SaveReportDialog");
        }

        #endregion

    }
}
