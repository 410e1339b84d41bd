// Stand-in for the platform framework's Document: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Document
{
    public partial class Document
    {
    }
}
