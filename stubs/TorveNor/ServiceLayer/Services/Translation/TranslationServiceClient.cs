// Stand-in for the platform framework's TranslationServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Translation
{
    public partial class TranslationServiceClient
    {
    }
}
