// Stand-in for the platform framework's DataStructureServiceClient: not the maker's code.
namespace TorveNor.Design.DataStructure
{
    public partial class DataStructureServiceClient
    {
    }
}
