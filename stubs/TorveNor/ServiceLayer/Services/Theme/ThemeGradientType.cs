// Stand-in for the platform framework's ThemeGradientType: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Theme
{
    public enum ThemeGradientType
    {
        LinearGradient,
        SolidColor
    }
}
