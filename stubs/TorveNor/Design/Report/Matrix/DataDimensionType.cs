// Stand-in for the platform framework's DataDimensionType: not the maker's code.
namespace TorveNor.Design.Report.Matrix
{
    public enum DataDimensionType
    {
        Category,
        Group,
        GroupBy,
        MeasureDimension,
        Totals
    }
}
