// Stand-in for the platform framework's TitleAndDescription: not the maker's code.
namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class TitleAndDescription
    {
    }
}
