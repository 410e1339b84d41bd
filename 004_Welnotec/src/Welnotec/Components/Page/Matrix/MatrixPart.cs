/*
 * Configures a page part that shows a report as a matrix: which report to use, row and column
 * limits, cell sizing per axis and per item, filter and configuration display, and when to
 * refresh. Most settings carry the WritableValue attribute. The drill view, minimum refresh
 * interval, refresh-by-folder and items across intersection lack it, and together with the filter
 * mode they are saved and loaded by name in the explicit IWritable methods, after the base part's
 * data. ConfigureMinRefreshInterval and EditReportKeys are computed from other flags, and the
 * setters of those flags announce them so designer visibility updates. For printing, Export
 * returns a matrix view element that names the folder and report.
 */
using System;
using System.Linq;
using Decisions.Silverlight.UI;
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using Decisions.Silverlight.UI.Controls.Matrix;
using TorveNor.Design.Page;
using TorveNor.Design.Page.Layouts;
using TorveNor.ServiceLayer;

namespace Welnotec.Components.Page.Matrix
{
    public class MatrixPart : SilverPart, IWritable, IPrintExport
    {
        /// <summary>
        /// Category name shared by the report source and the row and column limit settings, so they
        /// group together in the property grid.
        /// </summary>
        private const string MatrixDataSection = "Matrix Data";

        /// <summary>
        /// These fields have no initializers, so they start at their type defaults until a setter
        /// or a load changes them: sizes 0, flags false, arrays null and limitMatrixRowsAndColumns
        /// null.
        /// </summary>
        string reportId;
        bool autoRefresh;
        TimeSpan autoRefreshInterval;
        bool refreshReportByFolderAndKey;
        bool refreshReportByKey;
        string[] refreshReportKeys;
        MatrixCellSizeMode columnSizeMode;
        double minimumColumnWidth;
        double columnDesiredWidth;
        MatrixCellSizeMode rowSizeMode;
        double minimumRowHeight;
        double rowDesiredHeight;
        MatrixCellSizeMode itemSizeMode;
        double itemWidth;
        double itemHeight;
        int itemsAcrossIntersection;
        bool showConfiguration;
        bool allowCustomization;
        ReportViewer.ShowFiltersMode showFiltersMode;
        bool keepSearchOpen;
        bool showSilverpartHeader;
        bool? limitMatrixRowsAndColumns;

        /// <summary>
        /// Id of the report chosen with the matrix-report picker; Export also passes it on.
        /// Assigning the same id again raises no notification.
        /// </summary>
        [WritableValue]
        [PropertyClassification(0, "Matrix Source", new [] { MatrixDataSection })]
        [ReportWithMatrixPickerEditor]
        public string ReportId 
        {
            get
            {
                return reportId;
            }
            set
            {
                if (this.reportId == value)
                    return;

                this.reportId = value;
                this.OnPropertyChanged("ReportId");
            }
        }

        /// <summary>
        /// Labels handed to the three-choice editor of LimitMatrixRowsAndColumns.
        /// </summary>
        const string DEFAULT_STRING = "Use Designer Settings";
        const string TRUE_STRING = "Yes";
        const string FALSE_STRING = "No";

        // Default value is null (false means no limit and true means apply them - null is not 
        // forced to make upgrades work)
        [PropertyClassification(10, "Limit Rows And Columns", new[] { MatrixDataSection })]
        [SilverPartPropertyEditor(DEFAULT_STRING, TRUE_STRING, FALSE_STRING)]
        [WritableValue]
        public bool? LimitMatrixRowsAndColumns
        {      
            get
            {
                return limitMatrixRowsAndColumns;
            }
            set
            {
                // The lifted comparison treats null as distinct from both true and false, so a
                // move between any two of the three states notifies.
                if (this.limitMatrixRowsAndColumns != value)
                {
                    this.limitMatrixRowsAndColumns = value;
                    OnPropertyChanged("LimitMatrixRowsAndColumns");
                }
            }
        }

        /// <summary>
        /// Cap on matrix rows, 100 from its field initializer; its visibility is keyed to
        /// LimitMatrixRowsAndColumns. No range check is applied, so 0 or a negative value is stored
        /// as given.
        /// </summary>
        [PropertyClassification(11, "Maximum Rows", new[] { MatrixDataSection })]
        [PropertyHiddenByValue("LimitMatrixRowsAndColumns", true)]
        [WritableValue]
        public int MatrixMaxRows
        {
            get
            {
                return matrixMaxRows;
            }
            set
            {
                if (matrixMaxRows != value)
                {
                    this.matrixMaxRows = value;
                    OnPropertyChanged("MatrixMaxRows");
                }
            }
        }

        /// <summary>
        /// Column counterpart of MatrixMaxRows, also starting at 100 and stored without checks.
        /// </summary>
        [PropertyClassification(12, "Maximum Columns", new [] { MatrixDataSection })]
        [WritableValue]
        [PropertyHiddenByValue("LimitMatrixRowsAndColumns", true)]
        public int MatrixMaxColumns
        {
            get
            {
                return matrixMaxColumns;
            }
            set
            {
                if (matrixMaxColumns != value)
                {
                    this.matrixMaxColumns = value;
                    OnPropertyChanged("MatrixMaxColumns");
                }
            }
        }
        
        /// <summary>
        /// Unlike most setters here, KeepSearchOpen and ShowSilverpartHeader notify on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        [PropertyClassification(1, "Keep Search Open", new[] { "Behavior" })]
        [WritableValue]
        public bool KeepSearchOpen
        {
            get
            {
                return keepSearchOpen;
            }
            set
            {
                keepSearchOpen = value;
                OnPropertyChanged("KeepSearchOpen");
            }
        }

        [WritableValue]
        [PropertyClassification(2, "Show Header", new[] { "Behavior" })]
        public bool ShowSilverpartHeader
        {
            get
            {
                return showSilverpartHeader;
            }
            set
            {
                showSilverpartHeader = value;
                OnPropertyChanged("ShowSilverpartHeader");
            }
        }

        /// <summary>
        /// Has no WritableValue attribute; IWritable.Read and Save persist it under
        /// "_dataDrillView", and Read falls back to Grid, the same as its field initializer, when
        /// that key is absent.
        /// </summary>
        [PropertyClassification(3, "Data Drill View", new[] {"Behavior"})]
        public ReportViewer.DataDrillView DataDrillView
        {
            get
            {
                return dataDrillView;
            }
            set
            {
                dataDrillView = value;
                OnPropertyChanged("DataDrillView");
            }
        }


        /// <summary>
        /// Each axis has a size mode whose value decides which of its two size fields the designer
        /// offers: the minimum size is keyed to UseMinimum and the desired size to UseValue. A mode
        /// change clears neither number, so both are kept whatever the mode.
        /// </summary>
        [PropertyClassification(10, "Column Size Mode", new [] { "Matrix Display Settings" })]
        [WritableValue]
        public MatrixCellSizeMode ColumnSizeMode
        {
            get
            {
                return columnSizeMode;
            }
            set
            {
                if (this.columnSizeMode == value)
                    return;

                this.columnSizeMode = value;
                this.OnPropertyChanged("ColumnSizeMode");
            }
        }

        [PropertyClassification(11, "Minimum Column Width", new [] { "Matrix Display Settings" })]
        [PropertyHiddenByValue("ColumnSizeMode", MatrixCellSizeMode.UseMinimum)]
        [WritableValue]
        public double MinimumColumnWidth
        {
            get
            {
                return minimumColumnWidth;
            }
            set
            {
                // Exact double comparison: only an equal value (0 and -0 count as equal) is
                // skipped, and NaN never equals itself, so assigning NaN always notifies.
                if (this.minimumColumnWidth == value)
                    return;

                this.minimumColumnWidth = value;
                this.OnPropertyChanged("MinimumColumnWidth");
            }
        }

        [PropertyClassification(12, "Column Width", new [] { "Matrix Display Settings" })]
        [PropertyHiddenByValue("ColumnSizeMode", MatrixCellSizeMode.UseValue)]
        [WritableValue]
        public double ColumnDesiredWidth
        {
            get
            {
                return columnDesiredWidth;
            }
            set
            {
                if (this.columnDesiredWidth == value)
                    return;

                this.columnDesiredWidth = value;
                this.OnPropertyChanged("ColumnDesiredWidth");
            }
        }

        /// <summary>
        /// Row counterpart of ColumnSizeMode, governing MinimumRowHeight and RowDesiredHeight.
        /// </summary>
        [PropertyClassification(13, "Row Size Mode", new [] { "Matrix Display Settings" })]
        [WritableValue]
        public MatrixCellSizeMode RowSizeMode
        {
            get
            {
                return rowSizeMode;
            }
            set
            {
                if (this.rowSizeMode == value)
                    return;

                this.rowSizeMode = value;
                this.OnPropertyChanged("RowSizeMode");
            }
        }

        [PropertyClassification(14, "Minimum Row Height", new [] { "Matrix Display Settings" })]
        [PropertyHiddenByValue("RowSizeMode", MatrixCellSizeMode.UseMinimum)]
        [WritableValue]
        public double MinimumRowHeight
        {
            get
            {
                return minimumRowHeight;
            }
            set
            {
                if (this.minimumRowHeight == value)
                    return;

                this.minimumRowHeight = value;
                this.OnPropertyChanged("MinimumRowHeight");
            }
        }

        [PropertyClassification(15, "Row Height", new [] { "Matrix Display Settings" })]
        [PropertyHiddenByValue("RowSizeMode", MatrixCellSizeMode.UseValue)]
        [WritableValue]
        public double RowDesiredHeight
        {
            get
            {
                return rowDesiredHeight;
            }
            set
            {
                if (this.rowDesiredHeight == value)
                    return;

                this.rowDesiredHeight = value;
                this.OnPropertyChanged("RowDesiredHeight");
            }
        }

        /// <summary>
        /// Item sizing offers only a width and height keyed to UseValue, with no minimum setting.
        /// </summary>
        [PropertyClassification(16, "Item Size Mode", new [] { "Matrix Display Settings" })]
        [WritableValue]
        public MatrixCellSizeMode ItemSizeMode
        {
            get
            {
                return itemSizeMode;
            }
            set
            {
                if (this.itemSizeMode == value)
                    return;

                this.itemSizeMode = value;
                this.OnPropertyChanged("ItemSizeMode");
            }
        }

        /// <summary>
        /// Width and height share one visibility rule on ItemSizeMode; neither is range-checked, so
        /// negative sizes are stored as given.
        /// </summary>
        [PropertyClassification(17, "Item Width", new [] { "Matrix Display Settings" })]
        [PropertyHiddenByValue("ItemSizeMode", MatrixCellSizeMode.UseValue)]
        [WritableValue]
        public double ItemWidth
        {
            get
            {
                return itemWidth;
            }
            set
            {
                if (this.itemWidth == value)
                    return;

                this.itemWidth = value;
                this.OnPropertyChanged("ItemWidth");
            }
        }

        [PropertyClassification(18, "Item Height", new [] { "Matrix Display Settings" })]
        [PropertyHiddenByValue("ItemSizeMode", MatrixCellSizeMode.UseValue)]
        [WritableValue]
        public double ItemHeight
        {
            get
            {
                return itemHeight;
            }
            set
            {
                if (this.itemHeight == value)
                    return;

                this.itemHeight = value;
                this.OnPropertyChanged("ItemHeight");
            }
        }

        /// <summary>
        /// Has no WritableValue attribute; it is persisted by name in IWritable.Read and Save.
        /// </summary>
        [PropertyClassification(19, "Items Across Intersection", new [] { "Matrix Display Settings" })]
        public int ItemsAcrossIntersection
        {
            get
            {
                return itemsAcrossIntersection;
            }
            set
            {
                if (this.itemsAcrossIntersection == value)
                    return;

                // Only negatives are replaced, and by 1 rather than 0: -4 becomes 1, while 0 stays
                // 0. The unchanged check above ran on the raw value, so with 1 already stored,
                // assigning -4 still raises a notification.
                if (value < 0)
                {
                    value = 1;
                }

                this.itemsAcrossIntersection = value;
                this.OnPropertyChanged("ItemsAcrossIntersection");
            }
        }

        /// <summary>
        /// ShowConfiguration and AllowCustomization are plain persisted flags that notify only when
        /// the value really changes.
        /// </summary>
        [PropertyClassification(20, "Show Configuration", new [] { "Matrix Display Settings" })]
        [WritableValue]
        public bool ShowConfiguration
        {
            get
            {
                return showConfiguration;
            }
            set
            {
                if (this.showConfiguration == value)
                    return;

                this.showConfiguration = value;
                this.OnPropertyChanged("ShowConfiguration");
            }
        }

        [PropertyClassification(21, "Allow Customization", new [] { "Matrix Display Settings" })]
        [WritableValue]
        public bool AllowCustomization
        {
            get
            {
                return allowCustomization;
            }
            set
            {
                if (this.allowCustomization == value)
                    return;
                
                this.allowCustomization = value;
                this.OnPropertyChanged("AllowCustomization");
            }
        }

        /// <summary>
        /// Always notifies. It carries WritableValue and is also saved and loaded by name in the
        /// IWritable methods, where a missing key yields InlineStartOpen.
        /// </summary>
        [PropertyClassification(22, "Show Filters Mode", new [] { "Matrix Display Settings" })]
        [WritableValue]
        public ReportViewer.ShowFiltersMode ShowFiltersMode
        {
            get { return showFiltersMode; }
            set
            {
                showFiltersMode = value;
                OnPropertyChanged("ShowFiltersMode");
            }
        }

        /// <summary>
        /// True when any of the four change-triggered refresh options is on, and it decides whether
        /// IntervalBetweenEvents is offered. It has no setter, so each of those four setters
        /// announces this name.
        /// </summary>
        [PropertyHidden]
        public bool ConfigureMinRefreshInterval
        {
            get
            {
                return (RefreshOnAnyFolderChange || RefreshOnContainedEntityChange ||
                        RefreshOnCurrentFolderChange || RefreshOnTreeChange);
            }
        }

        /// <summary>
        /// The visibility of the refresh time is keyed to this flag. Both setters notify on every
        /// assignment, and neither checks that the interval is positive.
        /// </summary>
        [PropertyClassification(1, "Auto Refresh", new[] { "Refresh Settings" })]
        [WritableValue]
        public bool AutoRefresh
        {
            get { return autoRefresh; }
            set
            {
                autoRefresh = value;
                OnPropertyChanged("AutoRefresh");
            }
        }

        [PropertyHiddenByValue("AutoRefresh", false, true)]
        [PropertyClassification(2, "Refresh Time", new[] { "Refresh Settings" })]
        [WritableValue]
        public TimeSpan AutoRefreshInterval
        {
            get { return autoRefreshInterval; }
            set
            {
                autoRefreshInterval = value;
                OnPropertyChanged("AutoRefreshInterval");
            }
        }

        /// <summary>
        /// Change-triggered refresh options, all off by default; turning any one on makes
        /// ConfigureMinRefreshInterval true.
        /// </summary>
        bool refreshOnTreeChange = false;
        bool refreshOnCurrentFolderChange = false;
        bool refreshOnAnyFolderChange = false;
        bool refreshOnContainedEntityChange = false;

        [PropertyClassification(3, "On Any Folder Change", new[] { "Refresh Settings" })]
        [WritableValue]
        public bool RefreshOnAnyFolderChange
        {
            get { return refreshOnAnyFolderChange; }
            set
            {
                if (refreshOnAnyFolderChange != value)
                {
                    this.refreshOnAnyFolderChange = value;
                    OnPropertyChanged("RefreshOnAnyFolderChange");
                    OnPropertyChanged("ConfigureMinRefreshInterval");
                }
            }
        }

        [PropertyClassification(4, "On Contained Entity Change", new[] { "Refresh Settings" })]
        [WritableValue]
        public bool RefreshOnContainedEntityChange
        {
            get { return refreshOnContainedEntityChange; }
            set
            {
                if (refreshOnContainedEntityChange != value)
                {
                    this.refreshOnContainedEntityChange = value;
                    OnPropertyChanged("RefreshOnContainedEntityChange");
                    OnPropertyChanged("ConfigureMinRefreshInterval");
                }
            }
        }

        [PropertyClassification(5, "On Current Folder Change", new[] { "Refresh Settings" })]
        [WritableValue]
        public bool RefreshOnCurrentFolderChange
        {
            get { return refreshOnCurrentFolderChange; }
            set
            {
                if (refreshOnCurrentFolderChange != value)
                {
                    this.refreshOnCurrentFolderChange = value;
                    OnPropertyChanged("RefreshOnCurrentFolderChange");
                    OnPropertyChanged("ConfigureMinRefreshInterval");
                }
            }
        }

        [PropertyClassification(6, "On Tree Change", new[] { "Refresh Settings" })]
        [WritableValue]
        public bool RefreshOnTreeChange
        {
            get { return refreshOnTreeChange; }
            set
            {
                if (refreshOnTreeChange != value)
                {
                    this.refreshOnTreeChange = value;
                    OnPropertyChanged("RefreshOnTreeChange");
                    OnPropertyChanged("ConfigureMinRefreshInterval");
                }
            }
        }

        /// <summary>
        /// Defaults to five seconds.
        /// </summary>
        TimeSpan intervalBetweenEvents = TimeSpan.FromSeconds(5);

        /// <summary>
        /// Lacks WritableValue and is persisted by the IWritable methods instead. The setter stores
        /// any TimeSpan, zero or negative included, and always notifies.
        /// </summary>
        [PropertyHiddenByValue("ConfigureMinRefreshInterval", true)]
        [PropertyClassification(7, "Minimum Refresh Interval", new[] { "Refresh Settings" })]
        public TimeSpan IntervalBetweenEvents
        {
            get { return intervalBetweenEvents; }
            set
            {
                intervalBetweenEvents = value;
                OnPropertyChanged("IntervalBetweenEvents");
            }
        }

        /// <summary>
        /// Defaults to true and, like IntervalBetweenEvents, is saved and loaded by name rather
        /// than through the attribute.
        /// </summary>
        bool refreshReportByFolder = true;

        [PropertyClassification(8, "Report Update For Folder", new[] { "Refresh Settings" })]
        public bool RefreshReportByFolder
        {
            get { return refreshReportByFolder; }
            set
            {
                if (refreshReportByFolder != value)
                {
                    this.refreshReportByFolder = value;
                    OnPropertyChanged("RefreshReportByFolder");
                }
            }
        }

        [PropertyClassification(9, "Report Key Update For Folder", new[] { "Refresh Settings" })]
        [WritableValue]
        public bool RefreshReportByFolderAndKey
        {
            get { return refreshReportByFolderAndKey; }
            set
            {
                if (refreshReportByFolderAndKey != value)
                {
                    this.refreshReportByFolderAndKey = value;
                    OnPropertyChanged("RefreshReportByFolderAndKey");
                    OnPropertyChanged("EditReportKeys");
                }
            }
        }

        [WritableValue]
        [PropertyClassification(10, "Report Key Update", new[] { "Refresh Settings" })]
        public bool RefreshReportByKey
        {
            get { return refreshReportByKey; }
            set
            {
                if (refreshReportByKey != value)
                {
                    this.refreshReportByKey = value;
                    OnPropertyChanged("RefreshReportByKey");
                    OnPropertyChanged("EditReportKeys");
                }
            }
        }

        /// <summary>
        /// True when either key-based refresh flag is set. It has no setter, so those two setters
        /// announce it, and it decides whether RefreshReportKeys is shown.
        /// </summary>
        [PropertyHidden]
        public bool EditReportKeys
        {
            get
            {
                return RefreshReportByFolderAndKey || RefreshReportByKey;
            }
        }

        /// <summary>
        /// Stores the array as given, null included; the setter always notifies and does not
        /// compare contents.
        /// </summary>
        [PropertyHiddenByValue("EditReportKeys", true)]
        [WritableValue]
        [PropertyClassification(11, "Report Keys", new[] { "Refresh Settings" })]
        public string[] RefreshReportKeys
        {
            get { return refreshReportKeys; }
            set
            {
                refreshReportKeys = value;
                OnPropertyChanged("RefreshReportKeys");
            }
        }

        bool showExportButton = false;

        /// <summary>
        /// Defaults to false, with its visibility keyed to ShowSilverpartHeader. The setter also
        /// announces "IsExportButtonVisible", so anything bound to that name re-evaluates.
        /// </summary>
        [PropertyHiddenByValue("ShowSilverpartHeader", false, true)]
        [PropertyClassification(7, "Show Export As", new[] { "Behavior" })]
        [WritableValue]
        public bool ShowExportButton
        {
            get { return showExportButton; }
            set
            {
                if (showExportButton == value)
                    return;

                showExportButton = value;
                OnPropertyChanged("ShowExportButton");
                OnPropertyChanged("IsExportButtonVisible");
            }
        }

        ReportViewer.DataDrillView dataDrillView = ReportViewer.DataDrillView.Grid;

        /// <summary>
        /// Row and column caps start at 100 each.
        /// </summary>
        int matrixMaxRows = 100;
        int matrixMaxColumns = 100;
        
        /// <summary>
        /// Loads the base part first, then the settings saved by name. When a key is absent,
        /// ShowFiltersMode becomes InlineStartOpen, the drill view Grid and items across
        /// intersection 1. ItemsAcrossIntersection goes through its setter, so a stored negative is
        /// clamped to 1 and a notification may be raised.
        /// </summary>
        void IWritable.Read(ReadStream stream)
        {
            base.Read(stream);

            if (stream.ContainsValue("ShowFiltersMode"))
                showFiltersMode = stream.GetValue<ReportViewer.ShowFiltersMode>("ShowFiltersMode");
            else
                // GA Behavior
                showFiltersMode = ReportViewer.ShowFiltersMode.InlineStartOpen;

            if (stream.ContainsValue("_dataDrillView")) dataDrillView = stream.GetValue<ReportViewer.DataDrillView>("_dataDrillView");
            else dataDrillView = ReportViewer.DataDrillView.Grid;

            // Unlike the two keys above, these leave the field untouched when absent, so a fresh
            // part keeps its initializers of five seconds and true.
            if (stream.ContainsValue("_intervalBetweenEvents")) intervalBetweenEvents = stream.GetValue<TimeSpan>("_intervalBetweenEvents");
            if (stream.ContainsValue("_refreshReportByFolder")) refreshReportByFolder = stream.GetValue<bool>("_refreshReportByFolder");

            if (stream.ContainsValue("_itemsAcrossIntersection")) ItemsAcrossIntersection = stream.GetValue<int>("_itemsAcrossIntersection");
            else ItemsAcrossIntersection = 1;
        }

        /// <summary>
        /// Writes the base part, then the same five keys Read looks for. A key renamed here without
        /// the matching change in Read would make a reload fall back to Read's defaults.
        /// </summary>
        void IWritable.Save(WriteStream stream)
        {
            base.Save(stream);

            stream.Add("ShowFiltersMode", showFiltersMode);
            stream.Add("_dataDrillView", dataDrillView);
            stream.Add("_intervalBetweenEvents", intervalBetweenEvents);
            stream.Add("_refreshReportByFolder", refreshReportByFolder);
            stream.Add("_itemsAcrossIntersection", ItemsAcrossIntersection);
        }

        // A null from this method indicates that the ReportView should use the default value in IReportViewContext
        string GetReportViewContextId()
        {
            return null;
        }

        /// <summary>
        /// Static method to do the work of export, used by some matrix-containing parts
        /// </summary>
        internal static ExportElement ExportMatrixToHtml(PrintExportContext context, string reportId, string reportContextId = null)
        {
            // Builds no markup itself; it returns an ExportMatrixView that records the context's
            // folder, the report id and the context id, and a null context id is passed through
            // unchanged.
            ExportElement result = new ExportMatrixView()
            {
                FolderId = context.FolderId,
                ReportId = reportId,
                ReportContextId = reportContextId
            };
            return result;
        }

        /// <summary>
        /// Uses the configured ReportId and the null from GetReportViewContextId, so the exported
        /// view carries no context id of its own.
        /// </summary>
        public ExportElement Export(PrintExportContext context)
        {
            return ExportMatrixToHtml(context, ReportId, GetReportViewContextId());
        }
    }
}
