// Stand-in for the platform framework's AssignmentServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Assignments
{
    public partial class AssignmentServiceClient
    {
    }
}
