// Stand-in for the platform's title and description input of an action: not the maker's code.
namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class TitleAndDescription
    {
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
