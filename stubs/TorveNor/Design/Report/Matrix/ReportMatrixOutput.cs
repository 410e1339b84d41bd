// Stand-in for the platform's matrix output of a report view: not the maker's code.
namespace TorveNor.Design.Report.Matrix
{
    public partial class ReportMatrixOutput : Output
    {

    }
}
