// Stand-in for the platform framework's theme image: not the maker's code. Id names the document
// that holds the image (ThemeServiceClient.GetDocumentData).
namespace TorveNor.ServiceLayer.Services.Theme
{
    public partial class ThemeImage
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
