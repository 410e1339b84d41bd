/*
 * Holds the settings a report viewer view needs and fills most of them from a JSON-serialized
 * ReportViewerPart held in InitialData. DesirializeFromIntialData deserializes that part and asks
 * the report view service for a ReportViewContext only when grid view or drill mode is on and a
 * report ID is set. It then copies the part's display options and the context's results (filters,
 * tiles, row count, favorite state) onto this model. IsGridViewEnabled, IsDrillMode, ReportID,
 * DefaultReportID, FolderId, InstanceID-independent values and RefreshInterval must be set before
 * that call, since the method reads them.
 */
using TorveNor.Design.Report.Service.Comunication;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Utilities;
using Welnotec.Components.Page;
using System;
using System.Web.Script.Serialization;
using Welnotec.Components.Page.ReportViewer;
using TorveNor.Design.Report.Service;
using Decisions.Web.Security;


namespace Decisions.Web.Mvc.Host.Areas.Report.Models
{
    public class ReportViewModel
    {
        public string InstanceID { get; set; }
        public string ReportID { get; set; }
        public string DisplayViewType { get; set; }
        public string DefaultReportID { get; set; }
        public string DefaultFolderID { get; set; }
        public string FolderId { get; set; }
        public string ComponentId { get; set; }
        public string OutputOption { get; set; }
        public bool AllowReportSelection { get; set; }
        public bool ShowSearch { get; set; }
        public OptionShowMode ShowRefreshButton { get; set; }
        public OptionShowMode ShowExportButton { get; set; }
        public OptionShowMode ShowFavoriteButton { get; set; }
        public OptionShowMode ShowReportSaveButton { get; set; }
        public OptionShowMode ShowGroupExpanderMode { get; set; }
        public OptionShowMode ShowChartButtonsMode { get; set; }
        public OptionShowMode ShowRTEButton { get; set; }
        public ShowFiltersMode ShowFiltersMode { get; set; }
        public ViewSwitchMode ViewSwitchMode { get; set; }
        public bool ShowGroupActionsButton { get; set; }
        public bool HasTiles { get; set; }
        public bool HideSilverpartHeader { get; set; }
        public bool ShowMatrix { get; set; }
        public bool HasMatrix { get; set; }

        public bool IsBlurbViewEnabled { get; set; }
        public bool IsTextViewEnabled { get; set; }
        public bool IsCalendarViewEnabled { get; set; }
        public bool IsChartViewEnabled { get; set; }
        public bool IsTileViewEnabled { get; set; }
        public bool IsGridViewEnabled { get; set; }
        public bool IsMatrixViewEnabled { get; set; }
        public bool IsCellViewEnabled { get; set; }
        public bool KeepSearchOpen { get; set; }
        /// <summary>
        /// JSON text of a ReportViewerPart; DesirializeFromIntialData reads it and does nothing
        /// else when it is null or empty.
        /// </summary>
        public string InitialData { get; set; }
        public bool HasRuntimeFilters { get; set; }
        /// <summary>
        /// Nullable so that "no paging choice" stays distinct from an explicit false; copied as-is
        /// from the part.
        /// </summary>
        public bool? UsePaging { get; set; }
        public int NumberOfRowsPerPage { get; set; }
        public bool GridModelShowLinkOnHover { get; set; }

        public bool CollapseGroupsOnLoading { get; set; }

        public bool PreviewShowActions { get; set; }

        public bool FilterActions { get; set; }


        public string[] ActionCategoriesToShow { get; set; }

        public bool FilterActionsByName { get; set; }

        public string[] ActionNamesToShow { get; set; }
        public bool TextModeShowLinkOnHover { get; set; }
        public double PreviewWidth { get; set; }
        public double PreviewHeight { get; set; }
        public ReportViewContext ReportViewContext { get; set; }
        public ReportViewConfiguration ReportViewConfiguration { get; set; }
        public string NoDataMessage { get; set; }
        public bool RememberSelectedGridRow { get; set; }
        /// <summary>
        /// Defines where to save the grid settings
        /// </summary>
        public SettingsSaveMode SaveGridSettingsMode { get; set; }

        public bool AutoRefresh { get; set; }

        /// <summary>
        /// Set only from RefreshInterval when AutoRefresh is on and the text parses; otherwise it
        /// keeps its prior value, TimeSpan.Zero by default.
        /// </summary>
        public TimeSpan AutoRefreshInterval { get; set; }

        /// <summary>
        /// A JSON-encoded string, not plain text: it is deserialized to a string first and then
        /// parsed as a TimeSpan.
        /// </summary>
        public string RefreshInterval { get; set; }

        public string contextID { get; set; }
        public int RuntimeFiltersCount { get; set; }

        public int rowCounts { get; set; }
        public bool IsFavorite { get; set; }

        public string DataUrl { get; set; }
        public string ReportSearchKey { get; set; }

        public bool IsBlurbReportViewer { get; set; }
        public bool IsDrillMode { get; set; }
        public DataDrillView DataDrillModeType { get; set; }
        public string ReportCellIdForDrill { get; set; }
        public string TileID { get; set; }
        public string TileName { get; set; }
        public bool IsDrillForTile { get; set; }

        public string TileType { get; set; }
        /// <summary>
        /// Returns null without changing any property when InitialData is null or empty; otherwise
        /// updates this model and returns the deserialized part so the caller can use it too.
        /// </summary>
        public ReportViewerPart DesirializeFromIntialData()
        {
            AbstractUserContext abstractUserContext = UserContextHolder.GetCurrentUserContext();
            ReportViewServiceClient client = new ReportViewServiceClient();


            var serializer = new JavaScriptSerializer();
            ReportViewContext reportViewResult = null;
            // The user context and service client above are created before this check, so they
            // exist even on the early-return path.
            if (String.IsNullOrEmpty(InitialData))
            {
                return null;
            }
            ReportViewerPart reportViewerPart = serializer.Deserialize<ReportViewerPart>(InitialData);

            ReportViewConfiguration configuration = new ReportViewConfiguration();

            // Rows per page reaches the service configuration only when the part holds a paging
            // choice, true or false; with UsePaging null the configuration keeps its own default.
            if (reportViewerPart.UsePaging.HasValue)
            {
                configuration.RowsPerPage = reportViewerPart.RowsPerPage;
            }

            // Only grid view or drill mode triggers the service call, using the caller's
            // IsGridViewEnabled before the part can change it below. ReportID wins over
            // DefaultReportID; with neither, a local context with no tiles is used, and every
            // other view gets a fresh empty context.
            if (IsGridViewEnabled || IsDrillMode)
            {
                if (ReportID != null)
                {
                    // Requests HTML text output for the chosen report in FolderId, passing the
                    // configuration built above.
                    reportViewResult = client.BuildReportViewInfo(abstractUserContext, ReportID, FolderId, null, null, configuration, 0, ReportTextOutputType.Html);
                }
                else if (DefaultReportID != null)
                {
                    reportViewResult = client.BuildReportViewInfo(abstractUserContext, DefaultReportID, FolderId, null, null, configuration, 0, ReportTextOutputType.Html);

                }
                else
                {
                    reportViewResult = new ReportViewContext() { HasTiles = false };
                }
            }
            else
            {
                reportViewResult = new ReportViewContext();
            }

            // InitialData is already known to be non-empty here because of the early return, so
            // this block runs every time the method gets this far.
            if (InitialData != null)
            {
                // Each view flag masks ReportViews with one Views bit and checks that bit
                // survives; for example, a part whose ReportViews holds Blurb and Charts yields
                // Blurb and Chart true and Calendar, Matrix, Text and Cell false.
                IsBlurbViewEnabled = ((Welnotec.Components.Page.ReportViewer.Views)((int)reportViewerPart.ReportViews & (int)Welnotec.Components.Page.ReportViewer.Views.Blurb)) == Welnotec.Components.Page.ReportViewer.Views.Blurb;
                IsCalendarViewEnabled = ((Welnotec.Components.Page.ReportViewer.Views)((int)reportViewerPart.ReportViews & (int)Welnotec.Components.Page.ReportViewer.Views.Calendar)) == Welnotec.Components.Page.ReportViewer.Views.Calendar;
                IsChartViewEnabled = ((Welnotec.Components.Page.ReportViewer.Views)((int)reportViewerPart.ReportViews & (int)Welnotec.Components.Page.ReportViewer.Views.Charts)) == Welnotec.Components.Page.ReportViewer.Views.Charts;
                IsMatrixViewEnabled = ((Welnotec.Components.Page.ReportViewer.Views)((int)reportViewerPart.ReportViews & (int)Welnotec.Components.Page.ReportViewer.Views.Matrix)) == Welnotec.Components.Page.ReportViewer.Views.Matrix;
                // Grid is the only view ANDed with its existing value, so the part can switch grid
                // view off but never on; with IsGridViewEnabled false beforehand it stays false
                // even if the Data bit is set.
                IsGridViewEnabled = (((Welnotec.Components.Page.ReportViewer.Views)((int)reportViewerPart.ReportViews & (int)Welnotec.Components.Page.ReportViewer.Views.Data)) == Welnotec.Components.Page.ReportViewer.Views.Data) && IsGridViewEnabled;
                IsTextViewEnabled = ((Welnotec.Components.Page.ReportViewer.Views)((int)reportViewerPart.ReportViews & (int)Welnotec.Components.Page.ReportViewer.Views.Text)) == Welnotec.Components.Page.ReportViewer.Views.Text;
                IsCellViewEnabled = ((Welnotec.Components.Page.ReportViewer.Views)((int)reportViewerPart.ReportViews & (int)Welnotec.Components.Page.ReportViewer.Views.Cells)) == Welnotec.Components.Page.ReportViewer.Views.Cells;


                // Tile view comes from the part's own flag, not from the ReportViews mask.
                IsTileViewEnabled = reportViewerPart.IsTileViewEnabled;
                ShowExportButton = reportViewerPart.ShowExportButton;
                ShowFavoriteButton = reportViewerPart.ShowFavoriteButton;
                ShowSearch = reportViewerPart.ShowSearch;
                ShowRefreshButton = reportViewerPart.ShowRefreshButton;
                ShowGroupActionsButton = reportViewerPart.ShowGroupActionsButton;
                ShowGroupExpanderMode = reportViewerPart.ShowGroupExpanderMode;
                ViewSwitchMode = reportViewerPart.ViewSwitchMode;
                AllowReportSelection = reportViewerPart.AllowReportSelection;
                KeepSearchOpen = reportViewerPart.KeepSearchOpen;
                // Runtime filter state comes from the service context, so it is only meaningful
                // when the service was called; a locally created context supplies its defaults.
                HasRuntimeFilters = reportViewResult.HasRuntimeFilters;
                HideSilverpartHeader = reportViewerPart.HideSilverpartHeader;
                UsePaging = reportViewerPart.UsePaging;
                PreviewHeight = reportViewerPart.PreviewHeight;
                PreviewWidth = reportViewerPart.PreviewWidth;
                // Copied whether or not paging is on, unlike the configuration step above, which
                // only used it when UsePaging had a value.
                NumberOfRowsPerPage = reportViewerPart.RowsPerPage;
                GridModelShowLinkOnHover = reportViewerPart.GridModeShowLinkOnHover;

                ShowReportSaveButton = reportViewerPart.ShowReportSaveButton;
                CollapseGroupsOnLoading = reportViewerPart.CollapseGroupsOnLoading;
                PreviewShowActions = reportViewerPart.PreviewShowActions;
                ActionCategoriesToShow = reportViewerPart.ActionCategoriesToShow;
                ActionNamesToShow = reportViewerPart.ActionNamesToShow;
                FilterActions = reportViewerPart.FilterActions;
                FilterActionsByName = reportViewerPart.FilterActionsByName;
                TextModeShowLinkOnHover = reportViewerPart.TextModeShowLinkOnHover;
                ReportViewContext = reportViewResult;
                // Taken from the returned context's Configuration, not the local configuration
                // object built earlier; for a locally created context this is whatever that
                // context holds by default.
                ReportViewConfiguration = reportViewResult.Configuration;
                NoDataMessage = reportViewerPart.NoDataMessage;
                RememberSelectedGridRow = reportViewerPart.SaveGridSelectedRow;
                SaveGridSettingsMode = reportViewerPart.SaveGridSettingsMode;
                ShowChartButtonsMode = reportViewerPart.ShowChartButtonsMode;
                AutoRefresh = reportViewerPart.AutoRefresh;
                HasTiles = reportViewResult.HasTiles;
                ShowFiltersMode = reportViewerPart.ShowFiltersMode;

                // For example, with AutoRefresh on, the JSON text "\"00:05:00\"" deserializes to
                // the string 00:05:00 and parses as five minutes. A value that does not parse
                // leaves AutoRefreshInterval unchanged.
                if (AutoRefresh && !string.IsNullOrEmpty(RefreshInterval))
                {
                    string timeCounterValue = serializer.Deserialize<string>(RefreshInterval);
                    TimeSpan valOut;
                    bool isParsable = TimeSpan.TryParse(timeCounterValue, out valOut);
                    if (isParsable)
                    {
                        AutoRefreshInterval = valOut;
                    }
                }

                contextID = reportViewResult.ContextId;
                RuntimeFiltersCount = reportViewResult.RuntimeFiltersCount;
                // The row count is only copied when the context carries a view result; otherwise
                // rowCounts keeps its prior value, so it stays 0 for contexts built locally on a
                // fresh model.
                if (reportViewResult.ReportViewResult != null)
                {
                    rowCounts = reportViewResult.ReportViewResult.RowCount;
                }
                IsFavorite = reportViewResult.IsFavorite;
            }
            // The part is returned even when no service call was made, so callers get its settings
            // in every non-empty case.
            return reportViewerPart;
        }
    }
}
