// Stand-in for the platform framework's Comment: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Comment
{
    public partial class Comment
    {
    }
}
