// Stand-in for the platform framework's ValidationEngine: not the maker's code.
namespace TorveNor
{
    public partial class ValidationEngine
    {
    }
}
