/*
 * Holds the designer settings of a report viewer part, loads and stores them through a key/value
 * stream, and turns them into one print/export description. Most property setters update a backing
 * field and raise change notifications, including for read-only derived flags such as the
 * Is...ViewEnabled bits, HasPreview, ConfigureMinRefreshInterval and EditReportKeys, whose names
 * the PropertyHiddenByValue attributes refer to by string. Read maps several generations of stored
 * keys onto the current fields, Save writes the current keys, and BeforeWrite stamps the schema
 * number before a write. Export combines the enabled views, the chosen print tab and runtime
 * context data to decide which export object to build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Decisions.Silverlight.UI.Controls;
using Decisions.Silverlight.UI.Controls.Matrix;
using Decisions.Silverlight.UI.Controls.Text;
using TorveNor.Design;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.ConfigurationStorage.Settings;
using TorveNor.Design.ConfigurationStorage.Settings.UI.Attributes;
using TorveNor.Design.Page;
using TorveNor.Design.Page.Layouts;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Properties.Expressions;
using Welnotec.Controls.ReportDesigner;

namespace Welnotec.Components.Page.ReportViewer
{
    /// <summary>
    /// Read, Save and BeforeWrite are implemented explicitly, so they are reachable only through
    /// IWritable or IBeforeWrite references, while Export is public. Read and Save each call into
    /// the SilverPart base before handling the keys kept here.
    /// </summary>
    public class ReportViewerPart : SilverPart, IBeforeWrite, IWritable, IPrintExport
    {
        #region Internal Constants

        //tab to print
        internal const string PRINT_VIEW_DEFAULT = "[Default]";
        /// <summary>
        /// Tab-to-print values are stored in TabToPrint and compared in Export by exact,
        /// case-sensitive equality. Only [Default], [Matrix], [Cells] and [Calendar] have their own
        /// branch there; [Data Grid], [Text] and [Blurb] reach the final Data fallback whenever the
        /// views are not exactly Blurb or exactly Text.
        /// </summary>
        internal const string PRINT_VIEW_DATA_GRID = "[Data Grid]";
        internal const string PRINT_VIEW_MATRIX = "[Matrix]";
        internal const string PRINT_VIEW_BLURB = "[Blurb]";
        internal const string PRINT_VIEW_TEXT = "[Text]";
        internal const string PRINT_VIEW_CELLS = "[Cells]";
        internal const string PRINT_VIEW_CALENDAR = "[Calendar]";
        internal const string PRINT_VIEW_CHART_MASK = "Chart: {0}";

        #endregion

        #region Settings Schema Version

        //This is used to know what the status of the settings we are loading is.
        //ONLY CHANGE THIS IF REALLY NECESSARY
        private const int ReportViewerVersion = 4;

        #endregion

        #region Private Constants

        private const string DEFAULT_STRING = "Use Designer Settings";
        private const string TRUE_STRING = "Yes";
        private const string FALSE_STRING = "No";

        private const string BehaviorCategoryName = "Behavior";
        private const string ViewsCategoryName = "Control  Views";
        private const string ActionsCategoryName = "Control Actions";
        private const string HeaderCategoryName = "Control Header";
        private const string SettingsCategoryName = "Control Settings";

        /// <summary>
        /// SelectedReportViews both emits and accepts these strings, one per Views flag. Changing a
        /// value changes what the designer list shows and which stored selections still map back to
        /// a flag, because unknown names are dropped when the flags are rebuilt.
        /// </summary>
        private const string DataViewName = "Data";
        private const string ChartsViewName = "Charts";
        private const string MatrixViewName = "Matrix";
        private const string TilesViewName = "Tiles";
        private const string BlurbViewName = "Blurb";
        private const string TextViewName = "Text";
        private const string CalendarViewName = "Calendar";
        private const string CellsViewName = "Cells";

        private const Views DefaultReportViews = Views.Data | Views.Matrix | Views.Charts | Views.Tiles | Views.Blurb | Views.Text | Views.Cells | Views.Calendar;

        private const PickReportSource DefaultPickSource = PickReportSource.CurrentFolder | PickReportSource.DefaultFolder | PickReportSource.RootFolder;

        /// <summary>
        /// SelectedPickReportSource lists and accepts CurrentFolderName and RootFolderName. Folder
        /// names are matched by exact string equality.
        /// </summary>
        public const string CurrentFolderName = "Current";
        public const string DefaultFolderName = "Default";
        public const string RootFolderName = "Root";

        /// <summary>
        /// Read applies this when the stream has no _pickReportSource key, so settings without that
        /// key get all three sources: current, default and root.
        /// </summary>
        private const PickReportSource DefaultPickReportSource = PickReportSource.CurrentFolder | PickReportSource.DefaultFolder | PickReportSource.RootFolder;

        #endregion

        #region Private property backing fields

        /// <summary>
        /// Starts at the current schema number. The ViewSwitchMode setter swaps Tabs for Button
        /// only while this is below ReportViewerVersion, and BeforeWrite sets it back to the
        /// current number before every write.
        /// </summary>
        private int version = ReportViewerVersion;

        private string defaultFolderID = null;
        //The default report to display
        protected string defaultReportId = string.Empty;

        /// <summary>
        /// When true and DefaultReportID is null, empty or whitespace, Export asks
        /// GetDefaultFolderReportId for a report id. Read resets it to false when its key is
        /// missing.
        /// </summary>
        private bool showDefaultReportList = false;
        /// <summary>
        /// The Third Party Components that are attached
        /// </summary>
        private Views reportViews = Views.Data | Views.Matrix | Views.Charts | Views.Tiles | Views.Blurb | Views.Text | Views.Cells | Views.Calendar;

        /// <summary>
        /// The current view
        /// </summary>
        private DataDrillView dataDrillView = DataDrillView.Grid;
        /// <summary>
        /// Button is the starting mode. Read replaces it only when _viewSwitchMode or the older
        /// ViewSwitchMode key is present.
        /// </summary>
        private ViewSwitchMode viewSwitchMode = ViewSwitchMode.Button;

        private bool showSearch = true;

        /// <summary>
        /// Displays snapshots or not.
        /// </summary>
        private ShowSnapshotMode showSnapshotMode = ShowSnapshotMode.No;

        /// <summary>
        /// If SnapShotMode=newer then show snapshots newer then this time span.
        /// </summary>
        private TimeSpan snapshotTimespan = new TimeSpan();

        /// <summary>
        ///     Displays actions for groups in group by greed.
        /// </summary>
        private bool showGroupActionsButton = true;

        /// <summary>
        /// Whether or not to allow report selection
        /// </summary>
        private bool allowReportSelection = true;

        /// <summary>
        /// Whether to get report's parameters from the page
        /// </summary>
        private bool getParametersFromPage = true;

        /// <summary>
        /// The text of the busy indicator shown when loading the report
        /// </summary>
        private string busyIndicatorText = "Loading...";

        /// <summary>
        /// Read also sets InlineStartOpen when the stored settings have no ShowFiltersMode key, so
        /// a missing key and a new instance end up with the same value.
        /// </summary>
        private ShowFiltersMode showFiltersMode = ShowFiltersMode.InlineStartOpen;

        //Whether to refresh the report by the old conditions - refresh if the current folder changed
        private bool refreshOnTreeChange = false;

        /// <summary>
        /// Together with refreshOnTreeChange and refreshOnContainedEntityChange, these flags feed
        /// ConfigureMinRefreshInterval, which is their logical OR.
        /// </summary>
        private bool refreshOnCurrentFolderChange = false;

        private bool refreshOnAnyFolderChange = false;

        private bool refreshOnContainedEntityChange = false;

        /// <summary>
        /// Sets the minimum gap between event-driven refreshes. Its designer field depends on
        /// ConfigureMinRefreshInterval. Read keeps this five-second value unless
        /// _intervalBetweenEvents is stored.
        /// </summary>
        private TimeSpan intervalBetweenEvents = TimeSpan.FromSeconds(5);
        private NavigateBehavior gridModeNavigateBehavior = NavigateBehavior.Portal;
        private bool allowGrouping = true;
        private bool allowFiltering = true;
        /// <summary>
        /// Read fills this from the legacy AllowSettingsPersitance flag or from
        /// SaveGridSettingsMode. When neither key exists, CurrentView from this initializer stays.
        /// </summary>
        private SettingsSaveMode saveGridSettingsMode = SettingsSaveMode.CurrentView;
        /// <summary>
        /// The initializer here is No, but Read assigns CurrentFolder whenever filtersSettingsMode
        /// is missing. A part built from stored settings can therefore differ from a new instance
        /// that was never read.
        /// </summary>
        private SettingsSaveMode filtersSettingsMode = SettingsSaveMode.No;
        private string noDataMessage = "No data to display";

        /// <summary>
        /// PreviewDisplayMode drives the derived HasPreview and CanSetPreviewWidth flags. Outside,
        /// the starting mode, gives HasPreview true and CanSetPreviewWidth false.
        /// </summary>
        private PreviewDisplayMode previewDisplayMode = PreviewDisplayMode.Outside;
        /// <summary>
        /// NaN compares unequal to everything, including itself. While either the field or the
        /// assigned value is NaN, the early return in PreviewWidth never fires, so assigning NaN
        /// again still raises PropertyChanged.
        /// </summary>
        private double previewWidth = double.NaN;
        private double previewHeight = 100;
        private double actionHeight = 100;
        private bool previewShowActions = true;

        /// <summary>
        /// This is the initial Notification Group name. The BusName setter stores a new value
        /// without raising PropertyChanged.
        /// </summary>
        private string busName = "SelectionBus";

        private bool allowGroupActions = false;

        private bool refreshReportByFolder = true;

        private bool gridModeShowLinkOnHover = true;

        private bool textModeShowLinkOnHover = true;

        /// <summary>
        /// No range checks apply here or in the MatrixMaxRows/MatrixMaxColumns setters, so zero or
        /// negative limits are stored as given. Both designer fields depend on
        /// LimitMatrixRowsAndColumns through attributes.
        /// </summary>
        private int matrixMaxRows = 100;

        private int matrixMaxColumns = 100;

        /// <summary>
        /// Save writes this under _rootFolderLabel. Read restores it only when that key is present;
        /// otherwise this initial label is kept.
        /// </summary>
        private string rootFolderLabel = "Browse All Reports";

        /// <summary>
        /// Holds one of the PRINT_VIEW_* strings, an empty or whitespace string, or a value
        /// containing the marker |CHART| followed by a chart title. Export branches on it.
        /// </summary>
        private string viewToPrint = string.Empty;

        /// <summary>
        /// The fields from here down have no initializer, so a new instance starts with default(T):
        /// false, 0, null or the enum's zero value. Read assigns settingsIdPart, pickReportSource
        /// and itemsAcrossIntersection every time, and saveGridSelectedRow and oldViewMode only
        /// when their keys exist.
        /// </summary>
        private OptionShowMode showRefreshButton;
        private OptionShowMode showExportButton;
        private OptionShowMode showFavoriteButton;
        private OptionShowMode showRteButton;
        private OptionShowMode showReportSaveButton;
        private OptionShowMode showGroupExpanderMode;
        private OptionShowMode showChartButtonsMode;
        private bool hideSilverpartHeader;
        /// <summary>
        /// The nullable bools here and below (toolbarMode, usePaging, canAddColumns,
        /// showConfirmationDialog, limitMatrixRowsAndColumns) keep null as a third state beside
        /// true and false. Four of them are edited through a SilverPartPropertyEditor with three
        /// labels.
        /// </summary>
        private bool? toolbarMode;
        private SettingsSaveMode saveSelectedReport;
        private bool showBusyIndicator;
        private bool keepSearchOpen;
        /// <summary>
        /// Read sets this to ComponentId.ToString() when the stream contains a ComponentId value,
        /// and to this.ToString() otherwise.
        /// </summary>
        private string settingsIdPart;
        private bool? usePaging;
        /// <summary>
        /// Starts at 0. The RowsPerPage getter reports 500 for any stored value below 1.
        /// </summary>
        private int rowsPerPage;
        private bool? canAddColumns;
        private bool collapseGroupsOnLoading;
        private bool saveGridSelectedRow;
        /// <summary>
        /// Starts at 0. The DisplayColumns getter reports 1 for any stored value below 1.
        /// </summary>
        private int displayColumns;
        private bool? showConfirmationDialog;
        private bool? limitMatrixRowsAndColumns;
        /// <summary>
        /// Read stores the integer form of a legacy ViewMode setting here. It only does so when
        /// none of _ReportViews, ReportViews or OutputOption is present.
        /// </summary>
        private int? oldViewMode;
        /// <summary>
        /// This is a flags value. ShowRootFolderSettings tests its RootFolder bit, and
        /// SelectedPickReportSource exposes its CurrentFolder and RootFolder bits as names.
        /// </summary>
        private PickReportSource pickReportSource;
        private bool filterActions;
        private string[] actionCategoriesToShow;
        private bool filterActionsByName;
        private string[] actionNamesToShow;
        private bool showActionBar;
        private int minPrimaryActions;
        private int minSecondaryActions;
        private MatrixCellSizeMode columnSizeMode;
        private double minimumColumnWidth;
        private double columnDesiredWidth;
        private MatrixCellSizeMode rowSizeMode;
        private double minimumRowHeight;
        private double rowDesiredHeight;
        private MatrixCellSizeMode itemSizeMode;
        private double itemWidth;
        private double itemHeight;
        /// <summary>
        /// Read sets this to 1 when _itemsAcrossIntersection is missing. A part that was never read
        /// keeps the default 0.
        /// </summary>
        private int itemsAcrossIntersection;
        private bool showCellsActionBar;
        private int cellsMinPrimaryActions;
        private int cellsMinSecondaryActions;
        private bool autoRefresh;
        private TimeSpan autoRefreshInterval;
        private bool refreshReportByFolderAndKey;
        private bool refreshReportByKey;
        private string[] refreshReportKeys;

        #endregion

        #region Display Properties

        private string GetDefaultFolderReportId(string folderId)
        {
            return string.Empty;
        }

        #region PropertyReadWrite

        /// <summary>
        /// The schema of the settings, ONLY CHANGE IF REALLY NECESSARY
        /// </summary>
        [WritableValue]
        [PropertyHidden]
        public int Version
        {
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// Stamps the current schema number just before the settings are written. Whatever Version
        /// held after loading, the stored copy carries ReportViewerVersion, and later reads see
        /// that number.
        /// </summary>
        void IBeforeWrite.BeforeWrite()
        {
            version = ReportViewerVersion;
        }

        /// <summary>
        /// After the base reader runs, this method assigns fields directly rather than going
        /// through the property setters. These assignments raise no PropertyChanged, and setter
        /// rules such as the Tabs conversion in ViewSwitchMode do not run, so the legacy
        /// conversions are written inline below. Most keys are read only when ContainsValue reports
        /// them, so a missing key either keeps the current field or sets an explicit fallback.
        /// </summary>
        void IWritable.Read(ReadStream stream)
        {
            base.Read(stream);

            // In order to fix serialization of all componetsIds that we write ".ToString" for the version stored runtime, we has to revert to our valued using only the shared componetnId.
            if (stream.ContainsValue("ComponentId"))
                this.settingsIdPart = ComponentId.ToString();
            else
                this.settingsIdPart = this.ToString();
            
            // A missing key resets the mode to InlineStartOpen, the same as the field initializer.
            if (stream.ContainsValue("ShowFiltersMode"))
                showFiltersMode = stream.GetValue<ShowFiltersMode>("ShowFiltersMode");
            else
                showFiltersMode = ShowFiltersMode.InlineStartOpen;

            // The key is spelled in lower camel case, as Save writes it. The fallback is
            // CurrentFolder, not the No that the field initializer uses.
            if (stream.ContainsValue("filtersSettingsMode"))
                filtersSettingsMode = stream.GetValue<SettingsSaveMode>("filtersSettingsMode");
            else
                filtersSettingsMode = SettingsSaveMode.CurrentFolder;

            // Handle legacy v1 specific reads
            if (stream.ContainsValue("_ReportViews"))
            {
                // Save writes _ReportViews as a Views value, so this branch takes precedence over
                // every older view key checked below.
                reportViews = stream.GetValue<Views>("_ReportViews");
            }
            else if (stream.ContainsValue("ReportViews"))
            {
                // This older format has no _ReportViews key. OutputOption, treated as Grid when
                // absent, decides first whether the part becomes a single Blurb or Text view; only
                // otherwise is the stored view list parsed.
                OutputMode outputMode = OutputMode.Grid;
                if (stream.ContainsValue("OutputOption"))
                    outputMode = stream.GetValue<OutputMode>("OutputOption");

                if (outputMode == OutputMode.Blurb)
                {
                    // A Blurb output mode replaces every stored view with Blurb alone, whatever
                    // the ReportViews string lists.
                    reportViews = Views.Blurb;
                }
                else if (outputMode == OutputMode.Text)
                {
                    reportViews = Views.Text;
                }
                else
                {
                    // All spaces are stripped before splitting, so " Data, Charts " becomes
                    // "Data,Charts". Empty entries from doubled or trailing commas are dropped by
                    // the split option.
                    string newReportViewsString = stream.GetValue<string>("ReportViews").Replace(" ", string.Empty);
                    string[] newReportViewsOptions = newReportViewsString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries); //comma separated string
                    // Flags accumulate starting from None. A name that Enum.IsDefined does not
                    // recognise is skipped, and the check is case-sensitive. Example:
                    // "Data,Charts,Foo" gives Views.Data | Views.Charts, while a list holding only
                    // unknown names leaves Views.None.
                    Views newReportViews = Views.None;
                    foreach (var newReportView in newReportViewsOptions)
                        if (Enum.IsDefined(typeof (Views), newReportView))
                            newReportViews |= (Views) Enum.Parse(typeof (Views), newReportView, false);
                    // The parsed set replaces reportViews entirely rather than being merged with
                    // the initializer's eight flags.
                    reportViews = newReportViews;
                }
            }
            else if (stream.ContainsValue("OutputOption"))
            {
                // With OutputOption alone, only Blurb or Text narrows the views. Any other mode
                // leaves reportViews at its current value, which is the eight-view initializer on
                // a new instance.
                OutputMode outputMode = stream.GetValue<OutputMode>("OutputOption");
                if (outputMode == OutputMode.Blurb)
                    reportViews = Views.Blurb;
                else if (outputMode == OutputMode.Text)
                    reportViews = Views.Text;
            }
            else if (stream.ContainsValue("ViewMode"))
            {
                // Only the integer is kept in oldViewMode; reportViews is not changed by this
                // branch.
                oldViewMode = (int)stream.GetValue<ReportViewMode>("ViewMode");
            }

            // The old boolean maps to SettingsSaveMode values: true becomes CurrentView (1) and false
            // becomes No (2). An explicit "SaveGridSettingsMode" stored next to it takes precedence
            // over the conversion.
            if (stream.ContainsValue("AllowSettingsPersitance"))
            {
                bool oldSetting = stream.GetValue<bool>("AllowSettingsPersitance");
                if (!stream.ContainsValue("SaveGridSettingsMode"))
                    saveGridSettingsMode = oldSetting ? SettingsSaveMode.CurrentView : SettingsSaveMode.No;
                else
                    saveGridSettingsMode = stream.GetValue<SettingsSaveMode>("SaveGridSettingsMode");
            }
            else if (stream.ContainsValue("SaveGridSettingsMode"))
            {
                // This is the current format, as Save writes it, with no legacy boolean beside it.
                saveGridSettingsMode = stream.GetValue<SettingsSaveMode>("SaveGridSettingsMode");
            }

            #region CommonProperies

            // Each of these keys overrides its field only when present; absent keys leave the
            // current value. The one exception is _dataDrillView, which falls back to Grid.
            if (stream.ContainsValue("_gridModeNavigateBehavior"))
                gridModeNavigateBehavior = stream.GetValue<NavigateBehavior>("_gridModeNavigateBehavior");
            if (stream.ContainsValue("_gridModeShowLinkOnHover"))
                gridModeShowLinkOnHover = stream.GetValue<bool>("_gridModeShowLinkOnHover");
            if (stream.ContainsValue("_textModeShowLinkOnHover"))
                textModeShowLinkOnHover = stream.GetValue<bool>("_textModeShowLinkOnHover");
            if (stream.ContainsValue("_dataDrillView"))
                dataDrillView = stream.GetValue<DataDrillView>("_dataDrillView");
            else
                dataDrillView = DataDrillView.Grid;
            // When the key is absent, saveGridSelectedRow keeps whatever it held before Read,
            // false on a new instance.
            if (stream.ContainsValue("_saveGridSelectedRow"))
                saveGridSelectedRow = stream.GetValue<bool>("_saveGridSelectedRow");            

            #endregion CommonProperies

            if (stream.ContainsValue("_pickReportSource")) //if it IS there, read it
            {
                pickReportSource = stream.GetValue<PickReportSource>("_pickReportSource");
            }
            else //if it's missing, use the default sources
            {
                pickReportSource = DefaultPickReportSource;
            }

            // ShowFilterButton is translated first: None means hidden, and any other mode means
            // shown. _showSearch is checked right after, so it wins when both keys exist.
            if (stream.ContainsValue("ShowFilterButton"))//Old Setting; convert into new Setting
            {
                showSearch = (stream.GetValue<OptionShowMode>("ShowFilterButton") == OptionShowMode.None) ? false : true;
            }
            if (stream.ContainsValue("_showSearch"))
            {
                showSearch = stream.GetValue<bool>("_showSearch");
            }
            // When these keys are missing, the field initializers stay in place: five seconds and
            // true.
            if (stream.ContainsValue("_intervalBetweenEvents"))
            {
                intervalBetweenEvents = stream.GetValue<TimeSpan>("_intervalBetweenEvents");
            }
            if (stream.ContainsValue("_refreshReportByFolder"))
            {
                refreshReportByFolder = stream.GetValue<bool>("_refreshReportByFolder");
            }
            // A missing key gives 1 rather than the field's default 0, so every part that has been
            // read starts with a count of one.
            if (stream.ContainsValue("_itemsAcrossIntersection"))
            {
                itemsAcrossIntersection = stream.GetValue<int>("_itemsAcrossIntersection");
            }
            else
            {
                itemsAcrossIntersection = 1;
            }
            // An explicit false on a missing key undoes any earlier value, so a reused instance
            // does not keep a stale true.
            if (stream.ContainsValue("_showDefaultReportList"))
            {
                showDefaultReportList = stream.GetValue<bool>("_showDefaultReportList");
            }
            else
            {
                showDefaultReportList = false;
            }

            // The value written by Save under _viewSwitchMode is taken exactly as stored. Only the
            // older ViewSwitchMode key gets Tabs mapped to Button, because this path assigns the
            // field and bypasses the setter's own check. When neither key exists, viewSwitchMode
            // keeps its current value.
            if (stream.ContainsValue("_viewSwitchMode"))
            {
                viewSwitchMode = stream.GetValue<ViewSwitchMode>("_viewSwitchMode");
            }
            else if (stream.ContainsValue("ViewSwitchMode"))
            {
                // Example: a stored Tabs becomes Button, while a stored Menu or Button is kept as
                // is.
                ViewSwitchMode oldMode = stream.GetValue<ViewSwitchMode>("ViewSwitchMode");
                if(oldMode == ViewSwitchMode.Tabs)
                {
                    viewSwitchMode = ViewSwitchMode.Button;
                }
                else
                {
                    viewSwitchMode = oldMode;
                }
            }
            // This is the only key read without a fallback branch, so an absent label leaves the
            // initializer text.
            if (stream.ContainsValue("_rootFolderLabel"))
                rootFolderLabel = stream.GetValue<string>("_rootFolderLabel");
        }

        /// <summary>
        /// Writes the values that Read looks for first. Each property stored here lacks
        /// [WritableValue], and each key must be spelled exactly as in Read, including the mixed
        /// underscores and casing; otherwise the value falls back to its default on the next load.
        /// Legacy keys such as ReportViews, OutputOption or AllowSettingsPersitance are never
        /// written.
        /// </summary>
        void IWritable.Save(WriteStream stream)
        {
            base.Save(stream);
            stream.Add("ShowFiltersMode", showFiltersMode);
            // Stored as a Views value under _ReportViews, which Read checks before any legacy view
            // key, so a save and reload round-trips the exact flag set.
            stream.Add("_ReportViews", reportViews);
            stream.Add("SaveGridSettingsMode", saveGridSettingsMode);
            stream.Add("_gridModeNavigateBehavior", gridModeNavigateBehavior);
            stream.Add("_gridModeShowLinkOnHover", gridModeShowLinkOnHover);
            stream.Add("_textModeShowLinkOnHover", textModeShowLinkOnHover);
            stream.Add("_dataDrillView", dataDrillView);
            stream.Add("_saveGridSelectedRow", saveGridSelectedRow);
            // The full flag set is written, including DefaultFolder, even though
            // SelectedPickReportSource never exposes that bit.
            stream.Add("_pickReportSource", pickReportSource);
            stream.Add("filtersSettingsMode", filtersSettingsMode);
            stream.Add("_showSearch", showSearch);
            stream.Add("_intervalBetweenEvents", intervalBetweenEvents);
            stream.Add("_refreshReportByFolder", refreshReportByFolder);
            stream.Add("_itemsAcrossIntersection",itemsAcrossIntersection);
            stream.Add("_showDefaultReportList", showDefaultReportList);
            stream.Add("_viewSwitchMode", viewSwitchMode);
            stream.Add("_rootFolderLabel", rootFolderLabel);
        }

        /// <summary>
        /// The Default Folder
        /// </summary>
        [FolderPickerEditor]
        [PropertyClassification(1, "Default Folder", new[] { "Behavior" })]
        [WritableValue]
        public virtual string DefaultFolderID
        {
            get { return defaultFolderID; }
            set
            {
                // The early return means PropertyChanged fires only on a real change. Several
                // setters further down have no such check and notify on every assignment.
                if (defaultFolderID == value) return;
                defaultFolderID = value;
                OnPropertyChanged("DefaultFolderID");
            }
        }

        /// <summary>
        /// The Default Report
        /// </summary>
        [PropertyClassification(2, "Default Report", new[] { "Behavior" })]
        [WritableValue]
        [ReportPickerEditor]
        public virtual string DefaultReportID
        {
            get { return defaultReportId; }
            set
            {
                // IsNoControlVisible is raised as well, so anything bound to it re-reads after the
                // default report changes.
                if (defaultReportId == value) return;
                defaultReportId = value;
                OnPropertyChanged("DefaultReportID");
                OnPropertyChanged("IsNoControlVisible");
            }
        }
        /// <summary>
        /// Display a list of report if more then one.
        /// </summary>
        [PropertyClassification(2, "Show Default Report List", new[] { "Behavior" })]
        public virtual bool ShowDefaultReportList
        {
            // Export consults this only when DefaultReportID is null, empty or whitespace.
            get { return showDefaultReportList; }
            set
            {
                if (showDefaultReportList == value) return;
                showDefaultReportList = value;
                OnPropertyChanged("ShowDefaultReportList");
            }
        }

        [PropertyHidden]
        [WritableValue]
        public virtual string DefaultReportName { get; set; }

        /// <summary>
        /// The set of Third Party Views to load.
        /// </summary>
        [PropertyHidden]
        public Views ReportViews
        {
            // There is no equality check: every assignment raises ReportViews,
            // AreChartButtonsVisible and all eight Is...ViewEnabled notifications.
            get { return reportViews; }
            set
            {
                reportViews = value;
                OnPropertyChanged("ReportViews");
                OnPropertyChanged("AreChartButtonsVisible");
                RaiseViewsAvailabilityChanged();
            }
        }

        [EnumList(typeof(Views))]
        [PropertyClassification(4, "View Mode", new[] { "Behavior" })]
        public string[] SelectedReportViews
        {
            get
            {
                // Flags become display names in a fixed order: Data, Tiles, Matrix, Charts,
                // Calendar, Blurb, Text, Cells. For example, Views.Charts | Views.Data yields
                // ["Data", "Charts"], and the initial eight-flag set yields all eight names.
                var lstReportViews = new List<string>();
                if ((reportViews & Views.Data) == Views.Data) lstReportViews.Add(DataViewName);
                if ((reportViews & Views.Tiles) == Views.Tiles) lstReportViews.Add(TilesViewName);
                if ((reportViews & Views.Matrix) == Views.Matrix) lstReportViews.Add(MatrixViewName);
                if ((reportViews & Views.Charts) == Views.Charts) lstReportViews.Add(ChartsViewName);
                if ((reportViews & Views.Calendar) == Views.Calendar) lstReportViews.Add(CalendarViewName);
                if ((reportViews & Views.Blurb) == Views.Blurb) lstReportViews.Add(BlurbViewName);
                if ((reportViews & Views.Text) == Views.Text) lstReportViews.Add(TextViewName);
                if ((reportViews & Views.Cells) == Views.Cells) lstReportViews.Add(CellsViewName);
                return lstReportViews.ToArray();
            }
            set
            {
                // The flags are rebuilt from the names through an int, so unknown names are
                // ignored. For example, ["Text", "Data"] gives Views.Data | Views.Text, and an
                // empty array gives the enum's zero value. Contains here is the LINQ extension on
                // the array, which throws ArgumentNullException for a null array.
                int intVal = 0;
                if (value.Contains(DataViewName)) intVal |= (int) Views.Data;
                if (value.Contains(ChartsViewName)) intVal |= (int) Views.Charts;
                if (value.Contains(MatrixViewName)) intVal |= (int) Views.Matrix;
                if (value.Contains(TilesViewName)) intVal |= (int) Views.Tiles;
                if (value.Contains(BlurbViewName)) intVal |= (int) Views.Blurb;
                if (value.Contains(TextViewName)) intVal |= (int) Views.Text;
                if (value.Contains(CalendarViewName)) intVal |= (int) Views.Calendar;
                if (value.Contains(CellsViewName)) intVal |= (int) Views.Cells;
                // The assignment goes through the ReportViews setter, so all of its notifications
                // fire; the availability notifications are then raised a second time below.
                ReportViews = (Views)intVal;
                OnPropertyChanged("SelectedReportViews");
                RaiseViewsAvailabilityChanged();
            }
        }

        /// <summary>
        /// Each Is...ViewEnabled property tests one bit of reportViews. PropertyHiddenByValue
        /// attributes across the class name them by string, so renaming one means updating every
        /// attribute that refers to it.
        /// </summary>
        [PropertyHidden]
        public bool IsGridViewEnabled
        {
            get { return (reportViews & Views.Data) == Views.Data; }
        }

        [PropertyHidden]
        public bool IsChartViewEnabled
        {
            get { return (reportViews & Views.Charts) == Views.Charts; }
        }

        [PropertyHidden]
        public bool IsMatrixViewEnabled
        {
            get { return (reportViews & Views.Matrix) == Views.Matrix; }
        }

        [PropertyHidden]
        public bool IsBlurbViewEnabled
        {
            get { return (reportViews & Views.Blurb) == Views.Blurb; }
        }

        [PropertyHidden]
        public bool IsTextViewEnabled
        {
            get { return (reportViews & Views.Text) == Views.Text; }
        }

        [PropertyHidden]
        public bool IsTileViewEnabled
        {
            get { return (reportViews & Views.Tiles) == Views.Tiles; }
        }

        [PropertyHidden]
        public bool IsCalendarViewEnabled
        {
            get { return (reportViews & Views.Calendar) == Views.Calendar; }
        }

        [PropertyHidden]
        public bool IsCellsViewEnabled
        {
            get { return (reportViews & Views.Cells) == Views.Cells; }
        }

        /// <summary>
        /// The Is...ViewEnabled getters have no setters to announce their own changes, so every
        /// change to reportViews must call this to refresh all eight.
        /// </summary>
        void RaiseViewsAvailabilityChanged()
        {
            OnPropertyChanged("IsGridViewEnabled");
            OnPropertyChanged("IsMatrixViewEnabled");
            OnPropertyChanged("IsChartViewEnabled");
            OnPropertyChanged("IsBlurbViewEnabled");
            OnPropertyChanged("IsTextViewEnabled");
            OnPropertyChanged("IsTileViewEnabled");
            OnPropertyChanged("IsCalendarViewEnabled");
            OnPropertyChanged("IsCellsViewEnabled");
        }

        #region CommonProperties

        /// <summary>
        /// The flag that indicates whether it's a textview or a grid
        /// </summary>
        [PropertyClassification(5, "Data Drill View", new[] { "Behavior" })]
        public DataDrillView DataDrillView
        {
            get { return dataDrillView; }
            set
            {
                // There is no equality check, so every assignment notifies. Save persists the
                // value under _dataDrillView.
                dataDrillView = value;
                OnPropertyChanged("DataDrillView");
            }
        }

        [PropertyClassification(6, "View Switch Mode", new[] { "Behavior" })]
        [SelectStringEditor(new [] {"Button", "Menu"}, IgnoreNulls = true)]
        public string ViewsChangeMode
        {
            // Enum.GetName returns the raw name. A stored Tabs value would read back as "Tabs"
            // even though the editor offers only Button and Menu.
            get { return Enum.GetName(typeof(ViewSwitchMode), ViewSwitchMode); }
            set
            {
                // Any string other than exactly "Button" or "Menu" is ignored and leaves the mode
                // unchanged. Assignments route through the ViewSwitchMode setter so its
                // notification and checks apply.
                if (value == "Button")
                    ViewSwitchMode = ViewSwitchMode.Button;
                else if (value == "Menu")
                    ViewSwitchMode = ViewSwitchMode.Menu;
            }
        }

        [PropertyHidden]
        public ViewSwitchMode ViewSwitchMode
        {
            get { return viewSwitchMode; }
            set 
            {
                // While version is below ReportViewerVersion, Tabs is replaced by Button before
                // the equality check. At the current version Tabs is stored as given. Example:
                // with version 3 and value Tabs, Button is stored.
                if (version < ReportViewerVersion)
                {
                    if (value == ViewSwitchMode.Tabs)
                        value = ViewSwitchMode.Button;
                }
                // The comparison uses the possibly converted value. Assigning Tabs while Button is
                // already set under an older version therefore causes no notification.
                if (viewSwitchMode == value) return;
                viewSwitchMode = value;
                OnPropertyChanged("ViewSwitchMode");
            }
        }

        /// <summary>
        /// FIRST: Save settings for both Filters and the Grid
        /// SECOND: When the user toggles the view, NOT when they set a FilterParameter
        /// Save: Never save settings or load settings
        /// 
        /// </summary>
        [PropertyClassification(7, "Save Filters", new[] { "Behavior" })]
        public SettingsSaveMode FiltersSettingsMode
        {
            get { return filtersSettingsMode; }
            set
            {
                filtersSettingsMode = value;
                OnPropertyChanged("FiltersSettingsMode");
            }
        }

        /// <summary>
        /// PropertyHiddenByValue attributes on many header properties below refer to this name, so
        /// renaming it means updating them all.
        /// </summary>
        [PropertyClassification(5, "Hide Header", new[] { "Behavior" })]
        [WritableValue]
        public bool HideSilverpartHeader
        {
            get { return hideSilverpartHeader; }
            set
            {
                hideSilverpartHeader = value;
                OnPropertyChanged("HideSilverpartHeader");
            }
        }
        
        [PropertyHidden]
        [WritableValue]
        public bool? ToolbarMode
        {
            get { return toolbarMode; }
            set
            {
                // Lifted != on bool? treats null as different from both true and false. Moving
                // between null and false therefore still stores the new value and notifies.
                if (toolbarMode != value)
                {
                    toolbarMode = value;
                    OnPropertyChanged("ToolbarMode");
                }
            }
        }

        /// <summary>
        /// Whether or not to allow selecting a report (or show the report currently stored in the
        /// </summary>
        [PropertyHiddenByValue("HideSilverpartHeader", true)]
        [PropertyClassification(1, "Show Report Selection", new[] { "Control Header" })]
        public bool AllowReportSelection
        {
            get { return allowReportSelection; }
            set
            {
                // The change also raises IsReportSelectorVisible, so selector visibility
                // re-evaluates together with this flag.
                if (allowReportSelection != value)
                {
                    allowReportSelection = value;
                    OnPropertyChanged("AllowReportSelection");
                    OnPropertyChanged("IsReportSelectorVisible");
                }
            }
        }

        [PropertyHidden]
        public PickReportSource PickReportSource
        {
            get { return pickReportSource; }
            set
            {
                // There is no equality check. ShowRootFolderSettings is raised too because it is
                // derived from the RootFolder bit.
                pickReportSource = value;
                OnPropertyChanged("PickReportSource");
                OnPropertyChanged("ShowRootFolderSettings");
            }
        }

        [PropertyHidden]
        public bool ShowRootFolderSettings
        {
            // True whenever the RootFolder bit is set, whatever the other bits. For example,
            // CurrentFolder | RootFolder gives true, and CurrentFolder | DefaultFolder gives
            // false.
            get { return ((PickReportSource.RootFolder == (PickReportSource.RootFolder & pickReportSource))); }
        }

        [PropertyHiddenByValue("HideSilverpartHeader", true)]
        [PropertyHiddenByValue("AllowReportSelection", false)]
        [EnumList(typeof(PickReportSource))]
        [PropertyClassification(1, "Selection Folders", new[] { "Control Header" })]
        public string[] SelectedPickReportSource
        {
            get
            {
                // Only Current and Root are listed; the DefaultFolder bit has no name here.
                var lstPickReportSources = new List<string>();
                if ((pickReportSource & PickReportSource.CurrentFolder) == PickReportSource.CurrentFolder) lstPickReportSources.Add(CurrentFolderName);
                if ((pickReportSource & PickReportSource.RootFolder) == PickReportSource.RootFolder) lstPickReportSources.Add(RootFolderName);
                return lstPickReportSources.ToArray();
            }
            set
            {
                // The value is rebuilt from Current and Root only, so assigning through this
                // property clears the DefaultFolder bit. For example, ["Current", "Root"] on a
                // part holding all three flags leaves CurrentFolder | RootFolder. A null array
                // throws in the LINQ Contains call.
                int intVal = 0;
                if (value.Contains(CurrentFolderName)) intVal |= (int)PickReportSource.CurrentFolder;
                if (value.Contains(RootFolderName)) intVal |= (int)PickReportSource.RootFolder;
                PickReportSource = (PickReportSource)intVal;
                OnPropertyChanged("SelectedPickReportSource");
                OnPropertyChanged("ShowRootFolderSettings");
            }
        }

        [PropertyHiddenByValue("ShowRootFolderSettings", false)]
        [PropertyHiddenByValue("AllowReportSelection", false)]
        [PropertyHiddenByValue("HideSilverpartHeader", true)]
        [PropertyClassification(2, "Selection Folders", new[] { "Control  Views", "Control Header" })]
        public string RootFolderLabel
        {
            get { return rootFolderLabel; }
            // Notification fires only when the text actually changes, using ordinal string
            // comparison.
            set { if (rootFolderLabel != value) {
                rootFolderLabel = value;
                OnPropertyChanged("RootFolderLabel");
            }}
        }

        [PropertyHiddenByValue("AllowReportSelection", false)]
        [PropertyClassification(2, "Save Report Selection", new[] { "Control Header" })]
        [PropertyHiddenByValue("HideSilverpartHeader", true)]
        [WritableValue]
        public SettingsSaveMode SaveSelectedReportMode
        {
            get { return saveSelectedReport; }
            set
            {
                saveSelectedReport = value;
                OnPropertyChanged("SaveSelectedReport");
            }
        }

        [WritableValue]
        [PropertyClassification(3, "Show Snapshots", new[] { "Control Header" })]
        [PropertyHiddenByValue("HideSilverpartHeader", true)]
        public ShowSnapshotMode ShowSnapshots
        {
            get { return showSnapshotMode; }
            set
            {
                // Equal values return early, so only real changes notify.
                if(showSnapshotMode == value) return;
                showSnapshotMode = value;
                OnPropertyChanged("ShowSnapshots");
            }
        }

        [WritableValue]
        [PropertyClassification(4, "Snapshot TimeSpan", new[] { "Control Header" })]
        [PropertyHiddenByValue("HideSilverpartHeader", true)]
        [PropertyHiddenByValue("ShowSnapshots", ShowSnapshotMode.NewerThen, false)]
        public TimeSpan SnapshotTimespan
        {
            // Starts as a zero TimeSpan and has no validation. Its designer visibility is tied to
            // ShowSnapshots having the NewerThen value through the attribute.
            get { return snapshotTimespan; }
            set
            {
                snapshotTimespan = value;
                OnPropertyChanged("SnapshotTimespan");
            }
        }

        [WritableValue]
        [PropertyHiddenByValue("HideSilverpartHeader", true)]
        [PropertyClassification(5, "Show Refresh As", new[] { "Control Header" })]
        public OptionShowMode ShowRefreshButton
        {
            get { return showRefreshButton; }
            set
            {
                // Each "Show ... As" setter also raises a matching Is...Visible name so bound
                // buttons re-evaluate. Here ShowRefreshButton raises IsRefreshButtonVisible.
                if(showRefreshButton == value) return;
                showRefreshButton = value;
                OnPropertyChanged("ShowRefreshButton");
                OnPropertyChanged("IsRefreshButtonVisible");
            }
        }

        [WritableValue]
        [PropertyHiddenByValue("HideSilverpartHeader", true)]
        [PropertyClassification(6, "Show Export As", new[] { "Control Header" })]
        public OptionShowMode ShowExportButton
        {
            get { return showExportButton; }
            set
            {
                // As with the refresh option, IsExportButtonVisible is raised alongside so the
                // export button refreshes.
                if (showExportButton == value) return;
                showExportButton = value;
                OnPropertyChanged("ShowExportButton");
                OnPropertyChanged("IsExportButtonVisible");
            }
        }

        [WritableValue]
        [PropertyHiddenByValue("HideSilverpartHeader", true)]
        [PropertyClassification(7, "Show Favorites As", new[] { "Control Header"  })]
        public OptionShowMode ShowFavoriteButton
        {
            get { return showFavoriteButton; }
            set
            {
                if (showFavoriteButton == value) return;
                showFavoriteButton = value;
                OnPropertyChanged("ShowFavoriteButton");
                OnPropertyChanged("IsFavoriteButtonVisible");
            }
        }

        [WritableValue]
        [PropertyHiddenByValue("HideSilverpartHeader", true)]
        [PropertyClassification(8, "Show Edit Filters As", new[] { "Control Header" })]
        public OptionShowMode ShowRTEButton
        {
            get { return showRteButton; }
            set
            {
                // The edit-filters option notifies IsRTEButtonVisible. ShowFiltersMode's designer
                // field depends on this option through its attribute.
                if (showRteButton == value) return;
                showRteButton = value;
                OnPropertyChanged("ShowRTEButton");
                OnPropertyChanged("IsRTEButtonVisible");
            }
        }

        [WritableValue]
        [PropertyHiddenByValue("HideSilverpartHeader", true)]
        [PropertyClassification(9, "Show Save Report As", new[] { "Control Header" })]
        public OptionShowMode ShowReportSaveButton
        {
            get { return showReportSaveButton; }
            set
            {
                // One option feeds two visibility values, Save and Save As, so both are raised.
                if (showReportSaveButton == value) return;
                showReportSaveButton = value;
                OnPropertyChanged("ShowReportSaveButton");
                OnPropertyChanged("IsSaveReportButtonVisible");
                OnPropertyChanged("IsSaveAsReportButtonVisible");
            }
        }
        [PropertyClassification(10, "Open Filters As", new[] { "Control Header" })]
        [PropertyHiddenByValue("ShowRTEButton", OptionShowMode.None)]
        [PropertyHiddenByValue("HideSilverpartHeader", true)]
        public ShowFiltersMode ShowFiltersMode
        {
            get { return showFiltersMode; }

            set
            {
                // There is no equality check. Save persists the value under ShowFiltersMode, and
                // Read falls back to InlineStartOpen when that key is missing.
                showFiltersMode = value;
                OnPropertyChanged("ShowFiltersMode");
            }
        }

        
        [PropertyHiddenByValue("HideSilverpartHeader", true)]
        [PropertyClassification(11, "Show Search", new[] { "Control Header", "Search" })]
        public bool ShowSearch
        {
            get { return showSearch; }
            set
            {
                // Search visibility is also announced as IsFilterButtonVisible. In Read, the older
                // ShowFilterButton key likewise feeds showSearch.
                if (showSearch != value)
                {
                    showSearch = value;
                    OnPropertyChanged("ShowSearch");
                    OnPropertyChanged("IsFilterButtonVisible");
                }
            }
        }

        [PropertyHiddenByValue("HideSilverpartHeader", true)]
        [PropertyHiddenByValue("ShowSearch", true, false)]
        [WritableValue]
        [PropertyClassification(12, "Keep Search Open", new[] { "Control Header", "Search" })]
        public bool KeepSearchOpen
        {
            get { return keepSearchOpen; }
            set
            {
                // There is no equality check, so each assignment notifies. Its designer field
                // depends on ShowSearch through an attribute.
                keepSearchOpen = value;
                OnPropertyChanged("KeepSearchOpen");
            }
        }

        #region Filter action buttons
        /// <summary>
        /// FilterActions and FilterActionsByName each gate their matching string array in the
        /// designer. Nothing initialises those arrays, so they are null until assigned.
        /// </summary>
        [PropertyClassification(1, "By Categories", new[] { "Control Actions", "Filter Actions" })]
        [WritableValue]
        public bool FilterActions
        {
            get { return filterActions; }
            set
            {
                filterActions = value;
                OnPropertyChanged("FilterActions");
            }
        }

        [PropertyHiddenByValue("FilterActions", true, false)]
        [WritableValue]
        [PropertyClassification(2, "Categories to Show", new[] { "Control Actions", "Filter Actions" })]
        public string[] ActionCategoriesToShow
        {
            // Returns the stored array reference itself, so changes made through it do not raise
            // ActionCategoriesToShow.
            get { return actionCategoriesToShow; }
            set
            {
                actionCategoriesToShow = value;
                OnPropertyChanged("ActionCategoriesToShow");
            }
        }

        [WritableValue]
        [PropertyClassification(3, "By Names", new[] { "Control Actions", "Filter Actions" })]
        public bool FilterActionsByName
        {
            get { return filterActionsByName; }
            set
            {
                filterActionsByName = value;
                OnPropertyChanged("FilterActionsByName");
            }
        }

        [PropertyHiddenByValue("FilterActionsByName", true, false)]
        [WritableValue]
        [PropertyClassification(4, "Names to Show", new[] { "Control Actions", "Filter Actions" })]
        public string[] ActionNamesToShow
        {
            get { return actionNamesToShow; }
            set
            {
                actionNamesToShow = value;
                OnPropertyChanged("ActionNamesToShow");
            }
        }
        #endregion

        #region Grid Properties
        /// <summary>
        ///     Indicates whether user can customize Grid output columns. If it is false, user cannot manage columns and Data Path property
        ///     will be ignored.
        /// </summary>
        // Property accessors
        [PropertyClassification(0, "Can Add Columns", new[] { "Control  Views", "Grid" })]
        [SilverPartPropertyEditor("Use Designer Settings", "Yes", "No")]
        [PropertyHiddenByValue("IsGridViewEnabled", true, false)]
        [WritableValue]
        public bool? CanAddColumns
        {
            get
            {
                return canAddColumns;
            }
            set
            {
                // Equality on bool? compares null, true and false as three distinct states.
                if (canAddColumns == value) return;
                canAddColumns = value;
                OnPropertyChanged("CanAddColumns");
            }
        }

        [PropertyHiddenByValue("IsGridViewEnabled", true, false)]
        [WritableValue]
        [PropertyClassification(1, "Show Group Actions Button", new[] { "Control  Views", "Grid" })]
        public bool ShowGroupActionsButton
        {
            get { return showGroupActionsButton; }
            set
            {
                // The change also raises IsGroupActionsButtonVisible, the visibility value bound
                // to this option.
                if (showGroupActionsButton == value) return;
                showGroupActionsButton = value;
                OnPropertyChanged("ShowGroupActionsButton");
                OnPropertyChanged("IsGroupActionsButtonVisible");
            }
        }

        [PropertyClassification(2, "Always Show Action On Row", new[] { "Control  Views", "Grid" })]
        [PropertyHiddenByValue("IsGridViewEnabled", true, false)]
        public bool GridModeShowLinkOnHover
        {
            get { return gridModeShowLinkOnHover; }
            set
            {
                // Save persists this under _gridModeShowLinkOnHover. The Text view has its own
                // separate flag, TextModeShowLinkOnHover.
                gridModeShowLinkOnHover = value;
                OnPropertyChanged("GridModeShowLinkOnHover");
            }
        }

        [PropertyHiddenByValue("IsGridViewEnabled", true, false)]
        [PropertyClassification(3, "Allow Settings Persistence", new[] { "Control  Views", "Grid" })]
        public SettingsSaveMode SaveGridSettingsMode
        {
            get { return saveGridSettingsMode; }
            set
            {
                // Read fills this from the legacy AllowSettingsPersitance flag or from the current
                // key. SaveGridSelectedRow's designer field is tied to it through an attribute
                // naming the value No.
                saveGridSettingsMode = value;
                OnPropertyChanged("SaveGridSettingsMode");
            }
        }

        [PropertyClassification(4, "Remember Grid Row", new[] { "Control  Views", "Grid" })]
        [PropertyHiddenByValue("IsGridViewEnabled", true, false)]
        [PropertyHiddenByValue("SaveGridSettingsMode", SettingsSaveMode.No)]
        public bool SaveGridSelectedRow
        {
            get { return saveGridSelectedRow; }
            set
            {
                // Save persists this under _saveGridSelectedRow. There is no equality check, so
                // every assignment notifies.
                saveGridSelectedRow = value;
                OnPropertyChanged("SaveGridSelectedRow");
            }
        }

        [WritableValue]
        [PropertyHiddenByValue("IsGridViewEnabled", true, false)]
        [PropertyClassification(6, "Notification Group", new[] { "Control  Views", "Grid" })]
        public string BusName
        {
            // The setter stores the value without raising PropertyChanged, unlike most properties
            // here.
            get { return busName; }
            set { busName = value; }
        }

        [WritableValue]
        [PropertyHiddenByValue("IsGridViewEnabled", true, false)]
        [SilverPartPropertyEditor("Use Designer Settings", "Yes", "No")]
        [PropertyClassification(1, "Use Paging", new[] { "Control  Views", "Grid", "Paging" })]
        public bool? UsePaging
        {
            get { return usePaging; }
            set
            {
                // As with the other nullable options, null is a distinct state, and moving to or
                // from it notifies.
                if (usePaging == value) return;
                usePaging = value;
                OnPropertyChanged("UsePaging");
            }
        }
        [PropertyClassification(2, "Rows Per Page", new[] { "Control  Views", "Grid", "Paging" })]
        [WritableValue]
        [PropertyHiddenByValue("IsGridViewEnabled", true, false)]
        [PropertyHiddenByValue("UsePaging", true, false)]
        public int RowsPerPage
        {
            get
            {
                // Values below 1, including the unset 0, read back as 500. For example, a stored
                // -3 returns 500 and a stored 25 returns 25.
                return rowsPerPage < 1 ? 500 : rowsPerPage;
            }
            set
            {
                // The comparison uses the raw field rather than the getter. Assigning 500 while
                // the field holds 0 therefore stores 500 and notifies, even though the getter
                // already returned 500.
                if (rowsPerPage == value) return;
                rowsPerPage = value;
                OnPropertyChanged("RowsPerPage");
            }
        }

        [WritableValue]
        [PropertyClassification(1, "Enabled", new[] { "Control  Views", "Grid", "Column Filtering" })]
        [PropertyHiddenByValue("IsGridViewEnabled", true, false)]
        public bool AllowFiltering
        {
            get { return allowFiltering; }
            set
            {
                if (allowFiltering == value) return;
                allowFiltering = value;
                OnPropertyChanged("AllowFiltering");
            }
        }

        [PropertyHiddenByValue("IsGridViewEnabled", true, false)]
        [PropertyClassification(1, "Enabled", new[] { "Control  Views", "Grid", "Grouping" })]
        [WritableValue]
        public bool AllowGrouping
        {
            get { return allowGrouping; }
            set
            {
                // Collapse On Load and the expander option both have designer fields tied to this
                // flag through attributes.
                if (allowGrouping == value) return;
                allowGrouping = value;
                OnPropertyChanged("AllowGrouping");
            }
        }

        [PropertyHiddenByValue("AllowGrouping", false)]
        [PropertyClassification(2, "Collapse On Load", new[] { "Control  Views", "Grid", "Grouping" })]
        [PropertyHiddenByValue("IsGridViewEnabled", true, false)]
        [WritableValue]
        public bool CollapseGroupsOnLoading
        {
            get { return collapseGroupsOnLoading; }
            set
            {
                // There is no equality check, so every assignment notifies.
                collapseGroupsOnLoading = value;
                OnPropertyChanged("CollapseGroupsOnLoading");
            }
        }

        [PropertyHidden]
        public bool AllowGroupActions
        {
            get { return allowGroupActions; }
            set
            {
                // There is no equality check. ToggleSelectionToolTipText is raised as well so its
                // text can follow the group-actions setting.
                allowGroupActions = value;
                OnPropertyChanged("AllowGroupActions");
                OnPropertyChanged("ToggleSelectionToolTipText");
            }
        }

        [WritableValue]
        [PropertyClassification(4, "Show Group Collapse/Expand As", new[] { "Control  Views", "Grid", "Grouping" })]
        [PropertyHiddenByValue("IsGridViewEnabled", true, false)]
        [PropertyHiddenByValue("AllowGrouping", false)]
        public OptionShowMode ShowGroupExpanderMode
        {
            get
            {
                return showGroupExpanderMode;
            }
            set
            {
                // The change also notifies IsGroupExpanderButtonVisible for the expander button.
                if (showGroupExpanderMode == value) return;
                showGroupExpanderMode = value;
                OnPropertyChanged("ShowGroupExpanderMode");
                OnPropertyChanged("IsGroupExpanderButtonVisible");
            }
        }
        #endregion

        #region Control Settings

        [PropertyClassification(1, "Display Mode", new[] { "Control Settings", "Preview" })]
        [WritableValue]
        public PreviewDisplayMode PreviewDisplayMode
        {
            get { return previewDisplayMode; }
            set
            {
                // HasPreview and CanSetPreviewWidth are raised too because both are computed from
                // this mode.
                if (previewDisplayMode == value) return;
                previewDisplayMode = value;
                OnPropertyChanged("PreviewDisplayMode");
                OnPropertyChanged("HasPreview");
                OnPropertyChanged("CanSetPreviewWidth");
            }
        }

        [PropertyHidden]
        public bool HasPreview
        {
            // False only for RightSide and None. For example, Outside (the initial value) and
            // Tooltip both give true.
            get { return !(previewDisplayMode == PreviewDisplayMode.RightSide || previewDisplayMode == PreviewDisplayMode.None); }
        }

        [PropertyHidden]
        public bool CanSetPreviewWidth
        {
            // True only for Tooltip and RightSide. RightSide therefore gives CanSetPreviewWidth
            // true while HasPreview is false, and Outside gives the reverse.
            get { return previewDisplayMode == PreviewDisplayMode.Tooltip || previewDisplayMode == PreviewDisplayMode.RightSide; }
        }

        [WritableValue]
        [PropertyHiddenByValue("CanSetPreviewWidth", true, false)]
        [PropertyClassification(2, "Width", new[] { "Control Settings", "Preview" })]
        public double PreviewWidth
        {
            get { return previewWidth; }
            set
            {
                // Exact double equality is used. With the NaN starting value the early return
                // never triggers, so the first assignment always notifies.
                if (previewWidth == value) return;
                previewWidth = value;
                OnPropertyChanged("PreviewWidth");
            }
        }

        [WritableValue]
        [PropertyHiddenByValue("HasPreview", true, false)]
        [PropertyClassification(3, "Height", new[] { "Control Settings", "Preview" })]
        public double PreviewHeight
        {
            get { return previewHeight; }
            set
            {
                // Exact double equality means even tiny differences store and notify.
                if (previewHeight == value) return;
                previewHeight = value;
                OnPropertyChanged("PreviewHeight");
            }
        }

        
        [PropertyClassification(3, "Height", new[] { "Control Settings", "Preview" })]
        [PropertyHiddenByValue("PreviewDisplayMode", PreviewDisplayMode.RightSide, false)]
        [PropertyHiddenByValue("PreviewShowActions", true, false)]
        [WritableValue]
        public double ActionHeight
        {
            get { return actionHeight; }
            set
            {
                // ActionHeight's designer field depends on the RightSide preview mode and
                // PreviewShowActions through attributes.
                if (actionHeight == value) return;
                actionHeight = value;
                OnPropertyChanged("ActionHeight");
            }
        }
        [PropertyClassification(4, "Show Actions", new[] { "Control Settings", "Preview" })]
        [WritableValue]
        public bool PreviewShowActions
        {
            get { return previewShowActions; }
            set
            {
                if (previewShowActions == value) return;
                previewShowActions = value;
                OnPropertyChanged("PreviewShowActions");
            }
        }
        #endregion
        #region Blurb Properties

        [WritableValue]
        [PropertyHiddenByValue("IsBlurbViewEnabled", false, true)]
        [PropertyClassification(1, "Columns", new[] { "Control  Views", "Blurb View" })]
        public int DisplayColumns
        {
            // Values below 1 read as 1. The setter stores anything, including 0 or negatives, and
            // raises no notification.
            get { return displayColumns < 1 ? 1 : displayColumns; }
            set { displayColumns = value; }
        }

        [WritableValue]
        [PropertyHiddenByValue("IsBlurbViewEnabled", false, true)]
        [PropertyClassification(2, "Show Action Bar", new[] { "Control  Views", "Blurb View" })]
        public bool ShowActionBar
        {
            get { return showActionBar; }
            set
            {
                // There is no equality check. DisplayMinActions and ActionBarHeight are raised as
                // well because they follow this flag.
                showActionBar = value;
                OnPropertyChanged("ShowActionBar");
                OnPropertyChanged("DisplayMinActions");
                OnPropertyChanged("ActionBarHeight");
            }
        }

        [PropertyHiddenByValue("IsBlurbViewEnabled", false, true)]
        [PropertyHiddenByValue("ShowActionBar", false, true)]
        [WritableValue]
        [PropertyClassification(3, "Minimum Number of Primary Actions", new[] { "Control  Views", "Blurb View" })]
        public int MinPrimaryActions
        {
            get { return minPrimaryActions; }
            set
            {
                // Stored without bounds checks. The value stays 0 until assigned, since no
                // initializer or Read branch sets it.
                minPrimaryActions = value;
                OnPropertyChanged("MinPrimaryActions");
            }
        }

        [PropertyHiddenByValue("ShowActionBar", false, true)]
        [PropertyHiddenByValue("IsBlurbViewEnabled", false, true)]
        [WritableValue]
        [PropertyClassification(4, "Minimum Number of Secondary Actions", new[] { "Control  Views", "Blurb View" })]
        public int MinSecondaryActions
        {
            get { return minSecondaryActions; }
            set
            {
                minSecondaryActions = value;
                OnPropertyChanged("MinSecondaryActions");
            }
        }
        #endregion

        #region Matrix Properties

        [PropertyClassification(1, "Column Size Mode", new[] { "Control  Views", "Matrix" })]
        [WritableValue]
        [PropertyHiddenByValue("IsMatrixViewEnabled", true, false)]
        public MatrixCellSizeMode ColumnSizeMode
        {
            get { return columnSizeMode; }
            set
            {
                // The sizing mode selects which width fields apply; MinimumColumnWidth and
                // ColumnDesiredWidth are each tied to one mode value by attribute.
                if (columnSizeMode == value) return;
                columnSizeMode = value;
                OnPropertyChanged("ColumnSizeMode");
            }
        }

        [PropertyClassification(2, "Minimum Column Width", new[] { "Control  Views", "Matrix" })]
        [PropertyHiddenByValue("IsMatrixViewEnabled", true, false)]
        [PropertyHiddenByValue("ColumnSizeMode", MatrixCellSizeMode.UseMinimum, false)]
        [WritableValue]
        public double MinimumColumnWidth
        {
            get { return minimumColumnWidth; }
            set
            {
                // Exact double equality is used, and the field starts at 0 with no initializer.
                if (minimumColumnWidth == value) return;
                minimumColumnWidth = value;
                OnPropertyChanged("MinimumColumnWidth");
            }
        }

        [PropertyClassification(3, "Column Width", new[] { "Control  Views", "Matrix" })]
        [WritableValue]
        [PropertyHiddenByValue("ColumnSizeMode", MatrixCellSizeMode.UseValue, false)]
        [PropertyHiddenByValue("IsMatrixViewEnabled", false, true)]
        public double ColumnDesiredWidth
        {
            get { return columnDesiredWidth; }
            set
            {
                if (columnDesiredWidth == value) return;
                columnDesiredWidth = value;
                OnPropertyChanged("ColumnDesiredWidth");
            }
        }

        [WritableValue]
        [PropertyHiddenByValue("IsMatrixViewEnabled", false, true)]
        [PropertyClassification(4, "Row Size Mode", new[] { "Control  Views", "Matrix" })]
        public MatrixCellSizeMode RowSizeMode
        {
            get { return rowSizeMode; }
            set
            {
                // Row sizing mirrors column sizing: MinimumRowHeight depends on UseMinimum and
                // RowDesiredHeight on UseValue.
                if (rowSizeMode == value) return;
                rowSizeMode = value;
                OnPropertyChanged("RowSizeMode");
            }
        }

        [PropertyClassification(5, "Minimum Row Height", new[] { "Control  Views", "Matrix" })]
        [PropertyHiddenByValue("IsMatrixViewEnabled", false, true)]
        [PropertyHiddenByValue("RowSizeMode", MatrixCellSizeMode.UseMinimum, false)]
        [WritableValue]
        public double MinimumRowHeight
        {
            get { return minimumRowHeight; }
            set
            {
                if (minimumRowHeight == value) return;
                minimumRowHeight = value;
                OnPropertyChanged("MinimumRowHeight");
            }
        }

        [PropertyClassification(6, "Row Height", new[] { "Control  Views", "Matrix" })]
        [PropertyHiddenByValue("IsMatrixViewEnabled", false, true)]
        [PropertyHiddenByValue("RowSizeMode", MatrixCellSizeMode.UseValue, false)]
        [WritableValue]
        public double RowDesiredHeight
        {
            get { return rowDesiredHeight; }
            set
            {
                if (rowDesiredHeight == value) return;
                rowDesiredHeight = value;
                OnPropertyChanged("RowDesiredHeight");
            }
        }

        [WritableValue]
        [PropertyClassification(7, "Item Size Mode", new[] { "Control  Views", "Matrix" })]
        [PropertyHiddenByValue("IsMatrixViewEnabled", false, true)]
        public MatrixCellSizeMode ItemSizeMode
        {
            get { return itemSizeMode; }
            set
            {
                // ItemWidth and ItemHeight depend on the UseValue item mode through their
                // attributes.
                if (itemSizeMode == value) return;
                itemSizeMode = value;
                OnPropertyChanged("ItemSizeMode");
            }
        }

        [PropertyClassification(8, "Item Width", new[] { "Control  Views", "Matrix" })]
        [PropertyHiddenByValue("IsMatrixViewEnabled", false, true)]
        [PropertyHiddenByValue("ItemSizeMode", MatrixCellSizeMode.UseValue, false)]
        [WritableValue]
        public double ItemWidth
        {
            get { return itemWidth; }
            set
            {
                if (itemWidth == value) return;
                itemWidth = value;
                OnPropertyChanged("ItemWidth");
            }
        }

        [WritableValue]
        [PropertyHiddenByValue("IsMatrixViewEnabled", false, true)]
        [PropertyClassification(9, "Item Height", new[] { "Control  Views", "Matrix" })]
        [PropertyHiddenByValue("ItemSizeMode", MatrixCellSizeMode.UseValue, false)]
        public double ItemHeight
        {
            get { return itemHeight; }
            set
            {
                if (itemHeight == value) return;
                itemHeight = value;
                OnPropertyChanged("ItemHeight");
            }
        }

        [PropertyClassification(9, "Items Across Intersection", new[] { "Control  Views", "Matrix" })]
        [PropertyHiddenByValue("IsMatrixViewEnabled", false, true)]
        public int ItemsAcrossIntersection
        {
            // The equality check runs before clamping, so a negative value is compared as given
            // and then stored as 1. Zero passes the clamp unchanged. Example: current 1 with value
            // -2 stores 1 and still notifies; current 3 with value 0 stores 0.
            get { return itemsAcrossIntersection; }
            set
            {
                if (itemsAcrossIntersection == value) return;
                // Only values below zero are replaced. The check does not catch 0, unlike the
                // fallback of 1 that Read applies.
                if (value < 0) value = 1;
                itemsAcrossIntersection = value;
                OnPropertyChanged("ItemAcrossIntersection");
            }
        }
        
        [SilverPartPropertyEditor("Use Designer Settings", "Yes", "No")]
        [PropertyHiddenByValue("IsMatrixViewEnabled", false, true)]
        [WritableValue]
        [PropertyClassification(10, "Limit Rows And Columns", new[] { "Control  Views", "Matrix" })]
        public bool? LimitMatrixRowsAndColumns
        {
            get { return limitMatrixRowsAndColumns; }
            set
            {
                // Lifted != treats null as a separate state, so switching between null and false
                // notifies.
                if (limitMatrixRowsAndColumns != value)
                {
                    limitMatrixRowsAndColumns = value;
                    OnPropertyChanged("LimitMatrixRowsAndColumns");
                }
            }
        }
        
        [WritableValue]
        [PropertyClassification(11, "Maximum Rows", new[] { "Control  Views", "Matrix" })]
        [PropertyHiddenByValue("LimitMatrixRowsAndColumns", true, false)]
        [PropertyHiddenByValue("IsMatrixViewEnabled", false, true)]
        public int MatrixMaxRows
        {
            get { return matrixMaxRows; }
            set
            {
                // Any int, including 0 or negatives, is stored. Notification fires only when the
                // value changes.
                if (matrixMaxRows != value)
                {
                    matrixMaxRows = value;
                    OnPropertyChanged("MatrixMaxRows");
                }
            }
        }

        [PropertyHiddenByValue("LimitMatrixRowsAndColumns", true, false)]
        [WritableValue]
        [PropertyClassification(12, "Maximum Columns", new[] { "Control  Views", "Matrix" })]
        [PropertyHiddenByValue("IsMatrixViewEnabled", false, true)]
        public int MatrixMaxColumns
        {
            get { return matrixMaxColumns; }
            set
            {
                // Same rule as MatrixMaxRows: no range check, and a notification only on change.
                if (matrixMaxColumns != value)
                {
                    matrixMaxColumns = value;
                    OnPropertyChanged("MatrixMaxColumns");
                }
            }
        }
        #endregion

        #region Chart Properties

        [PropertyHiddenByValue("IsChartViewEnabled", false, true)]
        [PropertyClassification(1, "Show Add/Remove Chart As", new[] { "Control  Views", "Chart" })]
        [WritableValue]
        public OptionShowMode ShowChartButtonsMode
        {
            get
            {
                return showChartButtonsMode;
            }
            set
            {
                // The change raises four names, because the add/remove chart buttons and their
                // shared visibility all follow this option.
                if (showChartButtonsMode == value) return;
                showChartButtonsMode = value;
                OnPropertyChanged("ShowChartButtonsMode");
                OnPropertyChanged("AreChartButtonsVisible");
                OnPropertyChanged("IsAddChartButtonVisible");
                OnPropertyChanged("IsRemoveChartButtonVisible");
            }
        }

        #endregion

        #region Text Properties

        [PropertyClassification(1, "Always Show Action On Row", new[] { "Control  Views", "Text" })]
        [PropertyHiddenByValue("IsTextViewEnabled", true, false)]
        public bool TextModeShowLinkOnHover
        {
            get { return textModeShowLinkOnHover; }
            set
            {
                // Save persists this under _textModeShowLinkOnHover. There is no equality check.
                textModeShowLinkOnHover = value;
                OnPropertyChanged("TextModeShowLinkOnHover");
            }
        }

        #endregion

        #region Cells Properties

        [PropertyHiddenByValue("IsCellsViewEnabled", false, true)]
        [WritableValue]
        [PropertyClassification(2, "Show Action Bar", new[] { "Control  Views", "Cells View" })]
        public bool ShowCellsActionBar
        {
            get { return showCellsActionBar; }
            set
            {
                // DisplayCellsMinActions is raised as well, the cells counterpart of
                // DisplayMinActions in the Blurb view.
                showCellsActionBar = value;
                OnPropertyChanged("ShowCellsActionBar");
                OnPropertyChanged("DisplayCellsMinActions");
            }
        }

        [PropertyClassification(3, "Minimum Number of Primary Actions", new[] { "Control  Views", "Cells View" })]
        [WritableValue]
        [PropertyHiddenByValue("IsCellsViewEnabled", false, true)]
        [PropertyHiddenByValue("ShowCellsActionBar", false, true)]
        public int CellsMinPrimaryActions
        {
            get { return cellsMinPrimaryActions; }
            set
            {
                // Stored without bounds checks. The value stays 0 until assigned.
                cellsMinPrimaryActions = value;
                OnPropertyChanged("CellsMinPrimaryActions");
            }
        }

        [PropertyClassification(4, "Minimum Number of Secondary Actions", new[] { "Control  Views", "Cells View" })]
        [WritableValue]
        [PropertyHiddenByValue("IsCellsViewEnabled", false, true)]
        [PropertyHiddenByValue("ShowCellsActionBar", false, true)]
        public int CellsMinSecondaryActions
        {
            get { return cellsMinSecondaryActions; }
            set
            {
                cellsMinSecondaryActions = value;
                OnPropertyChanged("CellsMinSecondaryActions");
            }
        }
        #endregion

        #region Refresh

        /// <summary>
        /// Refreshes the report at the specified interval
        /// </summary>
        [WritableValue]
        [PropertyClassification(1, "Auto Refresh", new[] { "Control Settings", "Refresh" })]
        public bool AutoRefresh
        {
            get { return autoRefresh; }
            set
            {
                // There is no validation here or on AutoRefreshInterval, which starts as a zero
                // TimeSpan.
                autoRefresh = value;
                OnPropertyChanged("AutoRefresh");
            }
        }

        [PropertyHiddenByValue("AutoRefresh", false, true)]
        [PropertyClassification(2, "Refresh Time", new[] { "Control Settings", "Refresh" })]
        [WritableValue]
        public TimeSpan AutoRefreshInterval
        {
            get { return autoRefreshInterval; }
            set
            {
                // Every assignment notifies. Zero and negative spans are stored as given.
                autoRefreshInterval = value;
                OnPropertyChanged("AutoRefreshInterval");
            }
        }

        [PropertyClassification(3, "On Any Folder Change", new[] { "Control Settings", "Refresh" })]
        [WritableValue]
        public bool RefreshOnAnyFolderChange
        {
            get { return refreshOnAnyFolderChange; }
            set
            {
                // Each of the four refresh-on-change setters also raises
                // ConfigureMinRefreshInterval, because that flag is their OR. Turning any one on
                // therefore exposes IntervalBetweenEvents in the designer.
                if (refreshOnAnyFolderChange != value)
                {
                    refreshOnAnyFolderChange = value;
                    OnPropertyChanged("RefreshOnAnyFolderChange");
                    OnPropertyChanged("ConfigureMinRefreshInterval");
                }
            }
        }

        [WritableValue]
        [PropertyClassification(4, "On Contained Entity Change", new[] { "Control Settings", "Refresh" })]
        public bool RefreshOnContainedEntityChange
        {
            get { return refreshOnContainedEntityChange; }
            set
            {
                // Notification fires only on a real change, together with
                // ConfigureMinRefreshInterval.
                if (refreshOnContainedEntityChange != value)
                {
                    refreshOnContainedEntityChange = value;
                    OnPropertyChanged("RefreshOnContainedEntityChange");
                    OnPropertyChanged("ConfigureMinRefreshInterval");
                }
            }
        }

        [WritableValue]
        [PropertyClassification(5, "On Current Folder Change", new[] { "Control Settings", "Refresh" })]
        public bool RefreshOnCurrentFolderChange
        {
            get { return refreshOnCurrentFolderChange; }
            set {
                // Same pattern as the other refresh triggers: this flag changes the derived
                // ConfigureMinRefreshInterval.
                if (refreshOnCurrentFolderChange != value)
                {
                    refreshOnCurrentFolderChange = value;
                    OnPropertyChanged("RefreshOnCurrentFolderChange");
                    OnPropertyChanged("ConfigureMinRefreshInterval");
                }
            }
        }

        /// <summary>
        /// Refreshes the report after a render, takes into account when the folder it's viewing is deleted or moved.
        /// </summary>
        [WritableValue]
        [PropertyClassification(6, "On Tree Change", new[] { "Control Settings", "Refresh" })]
        public bool RefreshOnTreeChange
        {
            get { return refreshOnTreeChange; }
            set
            {
                // Changing this flag also re-evaluates ConfigureMinRefreshInterval.
                if (refreshOnTreeChange != value)
                {
                    refreshOnTreeChange = value;
                    OnPropertyChanged("RefreshOnTreeChange");
                    OnPropertyChanged("ConfigureMinRefreshInterval");
                }
            }
        }

        /// <summary>
        /// Indicates if minimum refreh interval should be configural
        /// </summary>
        [PropertyHidden]
        public bool ConfigureMinRefreshInterval { get { return refreshOnAnyFolderChange || refreshOnContainedEntityChange || refreshOnCurrentFolderChange || refreshOnTreeChange; } }

        /// <summary>
        /// Controls the minimum time required for refresh
        /// </summary>
        [PropertyHiddenByValue("ConfigureMinRefreshInterval", true, false)]
        [PropertyClassification(7, "Minimum Refresh Interval", new[] { "Control Settings", "Refresh" })]
        public TimeSpan IntervalBetweenEvents
        {
            get { return intervalBetweenEvents; }
            set
            {
                // There is no equality check. Save persists the span under _intervalBetweenEvents.
                intervalBetweenEvents = value;
                OnPropertyChanged("IntervalBetweenEvents");
            }
        }

        /// <summary>
        /// Refresh for all current opened report reports occurrences 
        /// </summary>
        [PropertyClassification(8, "Report Update For Folder", new[] { "Control Settings", "Refresh" })]
        public bool RefreshReportByFolder
        {
            get { return refreshReportByFolder; }
            set
            {
                // Starts true. Save persists it under _refreshReportByFolder, and Read restores it
                // only when that key is present.
                if (refreshReportByFolder != value)
                {
                    refreshReportByFolder = value;
                    OnPropertyChanged("RefreshReportByFolder");
                }
            }
        }

        /// <summary>
        /// Refresh for current report instance only by special key
        /// </summary>
        [PropertyClassification(9, "Report Key Update For Folder", new[] { "Control Settings", "Refresh" })]
        [WritableValue]
        public bool RefreshReportByFolderAndKey
        {
            get { return refreshReportByFolderAndKey; }
            set
            {
                if (refreshReportByFolderAndKey != value)
                {
                    // EditReportKeys, the OR of this flag and RefreshReportByKey, is raised as
                    // well so the key list's visibility follows.
                    refreshReportByFolderAndKey = value;
                    OnPropertyChanged("RefreshReportByFolderAndKey");
                    OnPropertyChanged("EditReportKeys");
                }
            }
        }
        /// <summary>
        /// Refresh for all opened report reports occurrences by specified key value
        /// </summary>
        [PropertyClassification(10, "Report Key Update", new[] { "Control Settings", "Refresh" })]
        [WritableValue]
        public bool RefreshReportByKey
        {
            get { return refreshReportByKey; }
            set
            {
                if (refreshReportByKey != value)
                {
                    // This setter also notifies EditReportKeys, which governs whether
                    // RefreshReportKeys is editable.
                    refreshReportByKey = value;
                    OnPropertyChanged("RefreshReportByKey");
                    OnPropertyChanged("EditReportKeys");
                }
            }
        }

        /// <summary>
        /// Property to hide refresh report keys configuration
        /// </summary>
        [PropertyHidden]
        public bool EditReportKeys { get { return RefreshReportByFolderAndKey || RefreshReportByKey; } }

        /// <summary>
        /// The keys for cell path refresh
        /// </summary>
        [PropertyClassification(11, "Report Keys", new[] {"Control Settings", "Refresh"})]
        [WritableValue]
        [PropertyHiddenByValue("EditReportKeys", true, false)]
        public string[] RefreshReportKeys
        {
            get { return refreshReportKeys; }
            set
            {
                // Stored as given, null included. Nothing here validates or copies the array.
                refreshReportKeys = value;
                OnPropertyChanged("RefreshReportKeys");
            }
        }

        #endregion

        #region behavior 

        /// <summary>
        /// How to navigate inside the reports
        /// iframe or Portal
        /// </summary>
        [PropertyClassification(1, "Navigate Action", new[] { "Control Settings" })]
        public NavigateBehavior GridModeNavigateBehavior
        {
            get { return gridModeNavigateBehavior; }
            set
            {
                // There is no equality check. Save persists the value under
                // _gridModeNavigateBehavior.
                gridModeNavigateBehavior = value;
                OnPropertyChanged("GridModeNavigateBehavior");
            }
        }

        /// <summary>
        /// Shows a confirmation dialog when a change is made... 
        /// </summary>
        [WritableValue]
        [PropertyClassification(2, "Show Change Confirmation", new[] { "Control Settings" })]
        [SilverPartPropertyEditor("Use Designer Settings", "Yes", "No")]
        public bool? ShowConfirmationDialog
        {
            get { return showConfirmationDialog; }
            set
            {
                // There is no equality check, so null, true and false each notify on every
                // assignment.
                showConfirmationDialog = value;
                OnPropertyChanged("ShowConfirmationDialog");
            }
        }

        /// <summary>
        /// Get parameters from page
        /// </summary>
        [WritableValue]
        [PropertyClassification(3, "Get Parameters From Page", new[] { "Control Settings" })]
        public bool GetParametersFromPage
        {
            get { return getParametersFromPage; }
            set
            {
                // Notification fires only on a real change.
                if (getParametersFromPage != value)
                {
                    getParametersFromPage = value;
                    OnPropertyChanged("GetParametersFromPage");
                }
            }
        }

        /// <summary>
        /// SHow loading
        /// </summary>
        [PropertyClassification(4, "Show loading indicator", new[] { "Control Settings" })]
        [WritableValue]
        public bool ShowBusyIndicator
        {
            get
            {
                return showBusyIndicator;
            }
            set
            {
                // Starts false because the field has no initializer. BusyIndicatorText's designer
                // field depends on it.
                showBusyIndicator = value;
                OnPropertyChanged("ShowBusyIndicator");
            }
        }

        /// <summary>
        /// The message the user sees when there is no data to display, defaults to "No data to display"
        /// </summary>
        [PropertyClassification(5, "No Data Message", new[] { "Control Settings" })]
        [WritableValue]
        public string NoDataMessage
        {
            get { return noDataMessage; }
            set
            {
                // A null or empty message is stored as given.
                noDataMessage = value;
                OnPropertyChanged("NoDataMessage");
            }
        }

        /// <summary>
        /// The text of the loading indicator, "Loading..."
        /// </summary>
        [WritableValue]
        [PropertyClassification(6, "Loading indicator text", new[] { "Control Settings" })]
        [PropertyHiddenByValue("ShowBusyIndicator", false, true)]
        public string BusyIndicatorText
        {
            get { return busyIndicatorText; }
            set
            {
                // Every assignment notifies, even when the text is unchanged.
                busyIndicatorText = value;
                OnPropertyChanged("BusyIndicatorText");
            }
        }

        /// <summary>
        /// When the option is set to "Set Tab/view to print" when using a report, 
        /// this is where the View is selected
        /// </summary>
        [PropertyClassification(1, "Tab to Print", new[] { "Control Settings" })]
        [WritableValue]
        [PropertyEditor("Welnotec.Components.Page.ReportViewer.Editors.ReportViewerTabSelectorEditor, welnotec.components.page, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        public string TabToPrint
        {
            get { return viewToPrint; }
            set
            {
                // Export matches this against the PRINT_VIEW_* constants and the |CHART| marker.
                // Any other string yields a Data export.
                viewToPrint = value;
                OnPropertyChanged("TabToPrint");
            }
        }

        #endregion

        #endregion

        #endregion

        #endregion

        /// <summary>
        /// Builds one export description for this part. It first looks up the report context id
        /// recorded at runtime for this component, then chooses the report id, then picks the
        /// export type. When the views are exactly Blurb or exactly Text, that view is exported
        /// whatever Tab to Print says. Otherwise the stored tab decides, and anything unmatched
        /// falls back to a Data export.
        /// </summary>
        public ExportElement Export(PrintExportContext context)
        {
            // Stays empty when the context, its RuntimeData, this component's entry or a
            // ReportContextId pair is missing.
            var reportContextId = string.Empty;

            // now resolve the ReportContextId from the RuntimeData context values

            if (context != null && context.RuntimeData != null)
            {
                // RuntimeData is keyed by the component id in string form.
                var id = ComponentId.ToString();

                // The key check avoids an indexer miss on RuntimeData when this component recorded
                // nothing.
                if (context.RuntimeData.ContainsKey(id))
                {
                    // A null entry is replaced by an empty array, so FirstOrDefault returns null
                    // instead of throwing. If several pairs are named ReportContextId, the first
                    // one wins.
                    var dataPair = (context.RuntimeData[id] ?? new TorveNor.ServiceLayer.Services.ContextData.DataPair[0]).FirstOrDefault(dp => dp.Name == "ReportContextId");

                    // The as cast yields null when OutputValue is not a string, so reportContextId
                    // can end up null rather than empty.
                    if (dataPair != null) reportContextId = dataPair.OutputValue as string;
                }
            }

            // The id is copied into a local so the fallback below never changes the stored
            // setting.
            var defaultReportId = DefaultReportID;
            // The fallback applies only when the id is null, empty or whitespace and
            // ShowDefaultReportList is on. When the configured id is blank and the list is off,
            // the blank id is exported as is.
            if (string.IsNullOrWhiteSpace(defaultReportId) && ShowDefaultReportList)
            {
                //pull default report ID from context if possible
                defaultReportId = GetDefaultFolderReportId(context.FolderId);
            }

            //We're going to read in the state of the ReportViewer and figure out what we want to 
            //Print out based on whether it's in report view mode or in Chart, Grid, Text mode
            //Then based on that output, we're going to return a filled in class (either ExportChart or ExportReportView) 
            //cast to an ExportElement
            ExportElement export = null;
            //Print overriding by "View to Print" Setting

            if (ReportViews == Views.Blurb)
            {
                // This is equality, not a bit test: only views that are exactly Blurb get here.
                // Blurb combined with any other view goes to the tab-based branch.
                export = new ExportReportView
                {
                    FolderId = context.FolderId,
                    ReportId = defaultReportId,
                    ReportContextId = reportContextId,
                    OutputType = ExportReportViewType.BlurbView
                };
            }
            else if (ReportViews == Views.Text)
            {
                // Likewise, only views that are exactly Text take this branch, whatever the stored
                // tab is.
                export = new ExportReportView
                {
                    FolderId = context.FolderId,
                    ReportId = defaultReportId,
                    ReportContextId = reportContextId,
                    OutputType = ExportReportViewType.TextView
                };
            }
            else
            {

                // A [Matrix] tab gives a matrix export whether or not the Matrix bit is set in
                // ReportViews.
                if (viewToPrint == ReportViewerPart.PRINT_VIEW_MATRIX)
                {
                    export = new ExportMatrixView()
                    {
                        FolderId = context.FolderId,
                        ReportId = defaultReportId,
                        ReportContextId = reportContextId
                    };
                }
                else if (viewToPrint != null && viewToPrint.Contains("|CHART|"))
                {
                    // The chart title is everything after the first |CHART| marker. For example,
                    // "Sales|CHART|Revenue by Region" yields "Revenue by Region", and a value
                    // ending in the marker yields an empty title.
                    var chartName = viewToPrint.Substring(viewToPrint.IndexOf("|CHART|") + "|CHART|".Length);
                    // Unlike the other exports, the chart export carries no ReportContextId. It is
                    // sized in pixels from the part's RequestedWidth and RequestedHeight.
                    export = new ExportChart
                    {
                        ReportId = defaultReportId,
                        FolderId = context.FolderId,
                        Chart = new TorveNor.Design.Report.ChartInfo { Title = chartName },
                        Width = new ExportDimension(ExportDimensionType.Pixels, this.RequestedWidth),
                        Height = new ExportDimension(ExportDimensionType.Pixels, this.RequestedHeight),
                    };
                }
                else if (viewToPrint == ReportViewerPart.PRINT_VIEW_CELLS)
                {
                    // [Cells] exports the cells view with the resolved report and context ids.
                    export = new ExportReportView()
                    {
                        OutputType = ExportReportViewType.CellsView,
                        FolderId = context.FolderId,
                        ReportId = defaultReportId,
                        ReportContextId = reportContextId
                    };
                }
                else if (viewToPrint == ReportViewerPart.PRINT_VIEW_CALENDAR)
                {
                    // [Calendar] follows the same shape as the cells export with the calendar
                    // output type.
                    export = new ExportReportView()
                    {
                        OutputType = ExportReportViewType.CalendarView,
                        FolderId = context.FolderId,
                        ReportId = defaultReportId,
                        ReportContextId = reportContextId
                    };
                }
                else if (string.IsNullOrWhiteSpace(viewToPrint) || viewToPrint == PRINT_VIEW_DEFAULT) { 
                    // set default
                    export = new ExportReportView()
                    {
                        OutputType = ExportReportViewType.Data,
                        FolderId = context.FolderId,
                        ReportId = defaultReportId,
                        ReportContextId = reportContextId
                    };
                }

                // Catches every tab value the branches above did not match, such as [Data Grid],
                // [Text], [Blurb] or an unknown string, and exports the Data view.
                if (export == null)
                {
                    // set default
                    export = new ExportReportView()
                    {
                        OutputType = ExportReportViewType.Data,
                        FolderId = context.FolderId,
                        ReportId = defaultReportId,
                        ReportContextId = reportContextId
                    };
                }
            }

            // The result is non-null on every path: the Blurb and Text branches assign directly,
            // and the else branch ends with the Data fallback.
            return export;
        }
    }
}
