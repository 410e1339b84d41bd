// Stand-in for the platform framework's Output: not the maker's code.
namespace TorveNor.Design.Report.Matrix
{
    public partial class Output
    {
    }
}
