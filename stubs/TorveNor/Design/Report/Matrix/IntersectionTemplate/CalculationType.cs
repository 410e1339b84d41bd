// Stand-in for the platform framework's CalculationType: not the maker's code.
namespace TorveNor.Design.Report.Matrix.IntersectionTemplate
{
    public enum CalculationType
    {
        AVG
    }
}
