// Stand-in for the platform framework's download-file action: not the maker's code.
using TorveNor.Data.DataTypes;
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class DownloadFileAction : BaseActionType
    {
        public FileData FileInfo { get; set; }
    }
}
