// Stand-in for the platform framework's CreateElementAction: not the maker's code.
namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class CreateElementAction
    {
    }
}
