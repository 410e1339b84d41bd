// Stand-in for the platform framework's SimpleEmail: not the maker's code.
namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class SimpleEmail
    {
    }
}
