// Stand-in for the platform framework's ChartType: not the maker's code.
namespace TorveNor.Design.Report.Matrix.IntersectionTemplate
{
    public enum ChartType
    {
        AreaChart,
        BarChart,
        BubbleChart,
        BulletChart,
        ColumnsChart,
        CounterChart,
        CountersChart,
        DotsChart,
        Gauges,
        LineChart,
        MixedBarChart,
        PieChart,
        RingChart,
        SimpleBarChart,
        StackedBarChart,
        WinLossBarChart
    }
}
