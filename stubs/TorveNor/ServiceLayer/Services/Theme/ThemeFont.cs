// Stand-in for the platform framework's theme font: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Theme
{
    public partial class ThemeFont
    {
        public string Name { get; set; }
        public string FontName { get; set; }
        public double Size { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public string Stretch { get; set; }
    }
}
