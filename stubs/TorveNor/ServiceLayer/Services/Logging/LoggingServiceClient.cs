// Stand-in for the platform framework's LoggingServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Logging
{
    public partial class LoggingServiceClient
    {
    }
}
