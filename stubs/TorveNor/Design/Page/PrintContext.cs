// Stand-in for the platform's print context: not the maker's code.
namespace TorveNor.Design.Page
{
    public partial class PrintContext
    {
        public string FolderId { get; set; }
    }
}
