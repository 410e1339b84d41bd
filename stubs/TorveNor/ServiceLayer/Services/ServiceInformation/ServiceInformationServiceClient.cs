// Stand-in for the platform framework's ServiceInformationServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ServiceInformation
{
    public partial class ServiceInformationServiceClient
    {
    }
}
