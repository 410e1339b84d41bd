// Stand-in for the platform framework's CommonActionServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class CommonActionServiceClient
    {
    }
}
