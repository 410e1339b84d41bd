namespace Welnotec.Components.Page.Charts
{
    /// <summary>
    /// This class provides metadata information for the ChardData part.
    /// </summary>
    public class CountersChartPart : ChartPart
    {
        /// <summary>
        /// Uses all settings of ChartPart without change.
        /// </summary>
        public CountersChartPart() { }
    }
}
