// Stand-in for the platform framework's CommentServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Comment
{
    public partial class CommentServiceClient
    {
    }
}
