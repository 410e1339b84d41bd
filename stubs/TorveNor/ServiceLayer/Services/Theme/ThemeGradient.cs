// Stand-in for the platform framework's named theme gradient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Theme
{
    public partial class ThemeGradient
    {
        public string Name { get; set; }
        public ThemeGradientType GradientType { get; set; }
        public string StartPoint { get; set; }
        public string EndPoint { get; set; }
        public string Color { get; set; }
        public ThemeGradientBreak[] Gradients { get; set; } = new ThemeGradientBreak[0];
    }
}
