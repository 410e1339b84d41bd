// Stand-in for the platform's comment on a folder: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Comment
{
    public partial class Comment
    {
        public string CommentName { get; set; }
        public string CommentDescription { get; set; }
        public string EntityFolderID { get; set; }
        public string DocumentID { get; set; }
    }
}
