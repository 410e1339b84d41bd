// Stand-in for the platform framework's ContextProviderServiceClient: not the maker's code.
namespace TorveNor.Design.Properties
{
    public partial class ContextProviderServiceClient
    {
    }
}
