// Stand-in for the platform framework's action asking for a file: not the maker's code.
using TorveNor.Data.DataTypes;
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class GetFileAction : BaseGetDataAction<FileData>
    {
    }
}
