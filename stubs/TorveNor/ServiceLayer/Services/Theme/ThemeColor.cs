// Stand-in for the platform framework's named theme colour: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Theme
{
    public partial class ThemeColor
    {
        public string Name { get; set; }
        public string Color { get; set; }
    }
}
