// Stand-in for the platform framework's ReportMatrixOutput: not the maker's code.
namespace TorveNor.Design.Report.Matrix
{
    public partial class ReportMatrixOutput
    {
    }
}
