// Stand-in for the platform framework's gradient stop: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Theme
{
    public partial class ThemeGradientBreak
    {
        public string Color { get; set; }
        public double Offset { get; set; }
    }
}
