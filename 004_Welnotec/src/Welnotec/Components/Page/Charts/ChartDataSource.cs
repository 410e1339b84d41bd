namespace Welnotec.Components.Page.Charts
{
    /// <summary>
    /// This class provides a data container for chart data source.
    /// </summary>
    public class ChartDataSource
    {
        /// <summary>
        /// Gets or sets a report id.
        /// </summary>
        /// <value>Report identifier.</value>                                       
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValueAttribute]
        public string ReportId { get; set; }

        /// <summary>
        /// Gets or sets a series field definition.
        /// </summary>
        /// <value>The series.</value>                                                                               
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValueAttribute]
        public TorveNor.Design.Report.SubcalcFields.SubCalcFieldDefinition[] Series { get; set; }

        /// <summary>
        /// Gets or sets a mode.
        /// </summary>
        /// <value>The mode.</value>
        public ChartDataSourceMode Mode { get; set; }

        /// <summary>
        /// Gets or sets a default series identifier.
        /// </summary>
        /// <value>The default series.</value>
        public string DefaultSeries { get; set; }
    }
}
