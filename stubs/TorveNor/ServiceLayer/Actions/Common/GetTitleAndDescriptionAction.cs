// Stand-in for the platform framework's action asking for a title and a description: not the
// maker's code.
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class GetTitleAndDescriptionAction : BaseGetDataAction<TitleAndDescription>
    {
    }
}
