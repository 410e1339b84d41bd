// Stand-in for the platform framework's FormEditServiceClient: not the maker's code.
namespace TorveNor.Design.Form
{
    public partial class FormEditServiceClient
    {
    }
}
