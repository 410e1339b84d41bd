// Stand-in for the platform framework's PrintContext: not the maker's code.
namespace TorveNor.Design.Page
{
    public partial class PrintContext
    {
    }
}
