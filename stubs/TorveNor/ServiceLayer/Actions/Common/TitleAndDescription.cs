// Stand-in for the platform framework's title-and-description answer: not the maker's code.
namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class TitleAndDescription
    {
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
