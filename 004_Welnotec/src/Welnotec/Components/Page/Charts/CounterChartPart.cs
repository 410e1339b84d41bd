namespace Welnotec.Components.Page.Charts
{
    /// <summary>
    /// Counter for simple one-parametered report type
    /// </summary>
    public class CounterChartPart : ChartPart
    {
        /// <summary>
        /// Uses all settings of ChartPart without change.
        /// </summary>
        public CounterChartPart() { }
    }
}
