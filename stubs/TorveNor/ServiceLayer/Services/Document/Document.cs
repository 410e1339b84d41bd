// Stand-in for the platform's document of a folder: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Document
{
    public partial class Document
    {
        public string DocumentID { get; set; }
        public string DocumentName { get; set; }
        public string DocumentType { get; set; }
        public string EntityFolderID { get; set; }
        public string Description { get; set; }
    }
}
