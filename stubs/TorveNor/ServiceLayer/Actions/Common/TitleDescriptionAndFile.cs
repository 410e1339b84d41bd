// Stand-in for the platform framework's title, description and file answer: not the maker's code.
using TorveNor.Data.DataTypes;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class TitleDescriptionAndFile
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public FileData File { get; set; }
    }
}
