// Stand-in for the platform framework's FormServiceClient: not the maker's code.
namespace TorveNor.Design.Form
{
    public partial class FormServiceClient
    {
    }
}
