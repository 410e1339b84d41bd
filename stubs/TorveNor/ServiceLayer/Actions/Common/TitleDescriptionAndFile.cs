// Stand-in for the platform framework's TitleDescriptionAndFile: not the maker's code.
namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class TitleDescriptionAndFile
    {
    }
}
