// Stand-in for the platform framework's theme default value: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Theme
{
    public partial class ThemeDefault
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
