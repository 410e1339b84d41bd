// Stand-in for the platform framework's Relations: not the maker's code.
namespace TorveNor.ServiceLayer.Services
{
    public partial class Relations
    {
    }
}
