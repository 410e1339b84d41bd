/*
 * Holds the design-time settings of a chart page part and keeps several of them in step with its
 * ChartInfo. Mode is not stored itself: it is read from and written to
 * ChartInfo.UseMatrixAsSource, and changing it assigns an empty ChartDataSource. The ChartSource
 * setter then clears the series lists, copies the report id and picks a starting series. The
 * Series and AvailableSeries setters write the same arrays into ChartInfo. The refresh properties
 * are plain flags plus derived switches for their visibility. Read and Save store by hand the
 * three properties that carry no WritableValue attribute, and Export packs report, folder, chart
 * settings and requested size into an ExportChart.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using Decisions.Silverlight.UI.Controls;
using Decisions.Silverlight.UI.Design.ReportViewer;
using TorveNor.Data.DataTypes;
using TorveNor.Design;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow.Service;
using TorveNor.Design.Page;
using TorveNor.Design.Page.Layouts;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Report;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.Report.SubcalcFields;
using TorveNor.Design.Report.SubCalcFields.Formatting;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Reports;
using Welnotec.Components.Page.ReportViewer;

namespace Welnotec.Components.Page.Charts
{
    /// <summary>
    /// This class provides metadata information for the ChardData part.
    /// </summary>
    public class ChartPart : SilverPart, IWritable, IPrintExport
    {
        /// <summary>
        /// Category name shared by the data properties in their PropertyClassification attributes,
        /// so they group together.
        /// </summary>
        public const string ChartDataCategory = "Chart Data";

        public const string ChartSettingsCategory = "Chart Settings";

        /// <summary>
        /// Has no WritableValue attribute; it is persisted by hand in Read and Save under the key
        /// "_dataDrillView".
        /// </summary>
        [PropertyClassification(0, "Data Drill View", new[] { "Behavior" })]
        public DataDrillView DataDrillView
        {
            get { return dataDrillView; }
            set 
            { 
                dataDrillView = value; 
                OnPropertyChanged("DataDrillView");
            }
        }

        [WritableValue]
        [PropertyClassification(0, "Mode", new[]{ChartDataCategory})]
        public ChartDataSourceMode Mode
        {
            // Derived from ChartInfo.UseMatrixAsSource, so assigning a different ChartInfo can
            // change the reported mode.
            get { return ChartInfo.UseMatrixAsSource ? ChartDataSourceMode.Matrix : ChartDataSourceMode.Report; }
            set
            {
                var current = ChartInfo.UseMatrixAsSource ? ChartDataSourceMode.Matrix : ChartDataSourceMode.Report;
                // Only a real change resets the source; setting the current mode again keeps the
                // chosen report and series. Example: going from Report to Matrix sets
                // UseMatrixAsSource to true and assigns a fresh source with a null report and no
                // series, which through the ChartSource setter leaves ReportId null and both
                // series arrays empty.
                if (current != value)
                {
                    ChartInfo.UseMatrixAsSource = value == ChartDataSourceMode.Matrix;
                    ChartSource = new ChartDataSource
                    {
                        ReportId = null,
                        Series = new SubCalcFieldDefinition[0],
                        Mode = value
                    };
                }
            }
        }

        /// <summary>
        /// Starts as an empty instance, so the first assignment of any other instance counts as a
        /// change in the ChartSource setter.
        /// </summary>
        private ChartDataSource chartSource = new ChartDataSource();

        [ChartSourcePickerEditor]
        [PropertyClassification(1, "Source", new[] { ChartDataCategory })]
        public ChartDataSource ChartSource
        {
            get { return chartSource; }
            set
            {
                // Reference comparison: any other instance, even one with equal contents, empties
                // both series arrays before it is applied, while reassigning the same instance
                // keeps the current selection.
                if (chartSource != value)
                {
                    AvailableSeries = new SubCalcFieldDefinition[0];
                    Series = new SubCalcFieldDefinition[0];
                }
                chartSource = value; // we may have an empty value, if we cleared the editor
                if (chartSource != null)
                {
                    ReportId = chartSource.ReportId;
                    // When the source carries no series list, AvailableSeries keeps what the step
                    // above left, which is empty after a change of source.
                    if (chartSource.Series != null)
                    {
                        AvailableSeries = chartSource.Series; // the possible set
                        // A starting series is chosen only when none is selected yet. Example:
                        // available [A, B, C] with DefaultSeries equal to B's OutputName gives
                        // Series [B]; with no match or a null DefaultSeries it gives [A].
                        if (AvailableSeries.Length > 0 && Series.Length == 0)
                        {
                            var defaultSeries = AvailableSeries.FirstOrDefault(s => s != null && s.OutputName == chartSource.DefaultSeries);
                            Series = new[] { defaultSeries == null ? AvailableSeries[0] : defaultSeries }; // the subset/only - pick first by default
                        }
                    }
                }
                else
                {
                    // A cleared editor gives a null source; Series was already emptied above
                    // unless the previous source was null as well.
                    ReportId = null;
                    AvailableSeries = new SubCalcFieldDefinition[0];
                }
                OnPropertyChanged("ChartSource"); // for further update the editor
                OnPropertyChanged("HasDataSource"); // to check if series has to be shown
                OnPropertyChanged("Series");
            }
        }

        private SubCalcFieldDefinition[] series;

        /// <summary>
        /// Gets or sets a series.
        /// </summary>
        /// <value>The series.</value>                              
        [WritableValue]
        [ChartSeriesEditor(ChartInfoPropertyName = "ChartInfo")]
        [PropertyHiddenByValue("HasDataSource", false, true)]
        [PropertyClassification(2, "Chart Series", new[] { ChartDataCategory })]
        public SubCalcFieldDefinition[] Series
        {
            get { return series; }
            set
            {
                // Assigns the same array to ChartInfo.FieldsDefinition and to the field, so both
                // hold one reference.
                ChartInfo.FieldsDefinition = series = value;
                OnPropertyChanged("Series");
            }
        }

        private SubCalcFieldDefinition[] availableSeries;


        /// <summary>
        /// Gets or sets an available series.
        /// </summary>
        /// <value>The available series.</value>
        [PropertyHidden]
        [WritableValue]
        public SubCalcFieldDefinition[] AvailableSeries
        {
            get { return availableSeries; }
            set
            {
                // Assigns the same array to ChartInfo.AvailableSeries and to the field, so both
                // hold one reference.
                ChartInfo.AvailableSeries = availableSeries = value;
                OnPropertyChanged("AvailableSeries");
            }
        }

        [WritableValue]
        [PropertyHidden]
        public string ReportId { get; set; }

        private TorveNor.Design.Report.ChartInfo chartInfo;

        /// <summary>
        /// Gets or sets current chart info.
        /// </summary>
        /// <value>The chart info.</value>
        [WritableValue]
        [EmbeddedEditor(HideTopCategory = true)]
        [PropertyClassification(ChartSettingsCategory)]
        public ChartInfo ChartInfo
        {
            // Created on first read, so the getter never returns null, even after null was
            // assigned.
            get { return chartInfo ?? (chartInfo = new ChartInfo()); }
            set
            {
                chartInfo = value;
                OnPropertyChanged("ChartInfo");
                // The Series editor is bound to ChartInfo through ChartInfoPropertyName, so
                // replacing ChartInfo also raises the series notices.
                OnPropertyChanged("AvailableSeries");
                OnPropertyChanged("Series");
            }
        }

        [WritableValue]
        [PropertyClassification(20, "Show loading indicator", new[] { ChartSettingsCategory })]
        public bool ShowBusyIndicator
        {
            get { return showBusyIndicator; }
            set
            {
                showBusyIndicator = value;
                OnPropertyChanged("ShowBusyIndicator");
            }
        }

        [WritableValue]
        [PropertyClassification(21, "Loading indicator text", new[] { ChartSettingsCategory })]
        [PropertyHiddenByValue("ShowBusyIndicator", false, true)]
        public string BusyIndicatorText
        {
            get { return busyIndicatorText; }
            set
            {
                busyIndicatorText = value;
                OnPropertyChanged("BusyIndicatorText");
            }
        }

        private bool autoRefresh;

        /// <summary>
        /// Holds TimeSpan.Zero until a value is assigned.
        /// </summary>
        private TimeSpan autoRefreshInterval;

        [WritableValue]
        [PropertyClassification(22, "Auto Refresh", new[] { "Refresh Settings" })]
        public bool AutoRefresh
        {
            get { return autoRefresh; }
            set
            {
                autoRefresh = value;
                OnPropertyChanged("AutoRefresh");
            }
        }

        [PropertyClassification(23, "Refresh Time", new[] { "Refresh Settings" })]
        [WritableValue]
        [PropertyHiddenByValue("AutoRefresh", false, true)]
        public TimeSpan AutoRefreshInterval
        {
            get { return autoRefreshInterval; }
            set
            {
                autoRefreshInterval = value;
                OnPropertyChanged("AutoRefreshInterval");
            }
        }

        [WritableValue]
        [PropertyClassification(24, "Refresh on Current Folder Change", new[] { "Refresh Settings" })]
        public bool RefreshOnCurrentFolderChange
        {
            get { return refreshOnCurrentFolderChange; }
            set
            {
                refreshOnCurrentFolderChange = value;
                OnPropertyChanged("RefreshOnCurrentFolderChange");
            }
        }

        [WritableValue]
        [PropertyClassification(25, "Refresh on Any Folder Change", new[] { "Refresh Settings" })]
        public bool RefreshOnAnyFolderChange
        {
            get { return refreshOnAnyFolderChange; }
            set
            {
                refreshOnAnyFolderChange = value;
                OnPropertyChanged("RefreshOnAnyFolderChange");
            }
        }

        [WritableValue]
        [PropertyClassification(26, "Refresh on Contained Entity Change", new[] { "Refresh Settings" })]
        public bool RefreshOnContainedEntityChange
        {
            get { return refreshOnContainedEntityChange; }
            set
            {
                refreshOnContainedEntityChange = value;
                OnPropertyChanged("RefreshOnContainedEntityChange");
            }
        }

        /// <summary>
        /// Defaults to true, so ConfigureMinRefreshInterval is true and the minimum refresh
        /// interval is offered on a new part.
        /// </summary>
        private bool refreshOnCurrentFolderChange = true;

        private bool refreshOnAnyFolderChange = false;

        private bool refreshOnContainedEntityChange = false;

        [PropertyHidden]
        public bool ConfigureMinRefreshInterval
        {
            // True when any of the three change-triggered refresh flags is set; it reads the
            // fields directly.
            get { return refreshOnAnyFolderChange || refreshOnContainedEntityChange || refreshOnCurrentFolderChange; }
        }

        private DataDrillView dataDrillView = DataDrillView.Grid;

        private bool showBusyIndicator = true;

        private string busyIndicatorText = "Loading...";

        /// <summary>
        /// Has no WritableValue attribute; it is persisted by hand in Read and Save under
        /// "_intervalBetweenEvents", with a default of five seconds.
        /// </summary>
        [PropertyHiddenByValue("ConfigureMinRefreshInterval", true, false)]
        [PropertyClassification(27, "Minimum Refresh Interval", new[]{"Refresh Settings"})]
        public TimeSpan IntervalBetweenEvents
        {
            get { return intervalBetweenEvents; }
            set
            {
                intervalBetweenEvents = value;
                OnPropertyChanged("IntervalBetweenEvents");
            }
        }

        private TimeSpan intervalBetweenEvents = TimeSpan.FromSeconds(5);

        private bool refreshReportByFolder = true;

        /// <summary>
        /// Has no WritableValue attribute; it is persisted by hand under "_refreshReportByFolder"
        /// and defaults to true.
        /// </summary>
        [PropertyClassification(28, "Report Update For Folder", new[] { "Refresh Settings" })]
        public bool RefreshReportByFolder
        {
            get { return refreshReportByFolder; }
            set
            {
                // Raises a notice only on an actual change.
                if (refreshReportByFolder != value)
                {
                    refreshReportByFolder = value;
                    OnPropertyChanged("RefreshReportByFolder");
                }
            }
        }

        [WritableValue]
        [PropertyClassification(29, "Report Key Update For Folder", new[] { "Refresh Settings" })]
        public bool RefreshReportByFolderAndKey
        {
            get { return refreshReportByFolderAndKey; }
            set
            {
                if (refreshReportByFolderAndKey != value)
                {
                    refreshReportByFolderAndKey = value;
                    OnPropertyChanged("RefreshReportByFolderAndKey");
                    // EditReportKeys is derived from this flag and RefreshReportByKey, so its
                    // notice is raised here to update the visibility of Report Keys.
                    OnPropertyChanged("EditReportKeys");
                }
            }
        }

        private bool refreshReportByFolderAndKey;

        [WritableValue]
        [PropertyClassification(30, "Report Key Update", new[] { "Refresh Settings" })]
        public bool RefreshReportByKey
        {
            get { return refreshReportByKey; }
            set
            {
                if (refreshReportByKey != value)
                {
                    refreshReportByKey = value;
                    OnPropertyChanged("RefreshReportByKey");
                    OnPropertyChanged("EditReportKeys");
                }
            }
        }

        private bool refreshReportByKey;

        [PropertyHidden]
        public bool EditReportKeys
        {
            // True when either key-based refresh is on; RefreshReportKeys is shown according to
            // this value.
            get { return RefreshReportByFolderAndKey || RefreshReportByKey; }
        }

        [PropertyHiddenByValue("EditReportKeys", true, false)]
        [PropertyClassification(31, "Report Keys", new[] { "Refresh Settings" })]
        [WritableValue]
        public string[] RefreshReportKeys
        {
            get { return refreshReportKeys; }
            set
            {
                refreshReportKeys = value;
                OnPropertyChanged("RefreshReportKeys");
            }
        }

        private string[] refreshReportKeys;

        void IWritable.Read(ReadStream stream)
        {
            // The base read runs first, then each key is applied only when present, so a stream
            // without them keeps the field defaults: Grid, five seconds and true. The values go
            // straight into the fields, so no change notices are raised.
            base.Read(stream);
            if (stream.ContainsValue("_dataDrillView")) dataDrillView = stream.GetValue<DataDrillView>("_dataDrillView");
            // A stored number outside the DataDrillView enum falls back to Grid.
            if (!Enum.IsDefined(typeof(DataDrillView), dataDrillView)) dataDrillView = DataDrillView.Grid;
            if (stream.ContainsValue("_intervalBetweenEvents")) intervalBetweenEvents = stream.GetValue<TimeSpan>("_intervalBetweenEvents");
            if (stream.ContainsValue("_refreshReportByFolder")) refreshReportByFolder = stream.GetValue<bool>("_refreshReportByFolder");
        }

        void IWritable.Save(WriteStream stream)
        {
            base.Save(stream);
            // Writes the same three keys Read looks for; renaming one here without changing Read
            // would drop that value on load.
            stream.Add("_dataDrillView", dataDrillView);
            stream.Add("_intervalBetweenEvents", intervalBetweenEvents);
            stream.Add("_refreshReportByFolder", refreshReportByFolder);
        }

        public ExportElement Export(PrintExportContext context)
        {
            // FolderId comes from the export context, not from this part; Chart passes the
            // ChartInfo instance itself, and width and height are the requested sizes in pixels.
            var exportChart = new ExportChart
            {
                Id = ComponentId.ToString(),
                ReportId = ReportId,
                FolderId = context.FolderId,
                Chart = ChartInfo,
                Width = new ExportDimension(ExportDimensionType.Pixels, RequestedWidth),
                Height = new ExportDimension(ExportDimensionType.Pixels, RequestedHeight)
            };

            return exportChart;
        }
    }
}
