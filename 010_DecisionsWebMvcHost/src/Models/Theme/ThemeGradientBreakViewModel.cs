using TorveNor.ServiceLayer.Services.Theme;

namespace Decisions.Web.Mvc.Host.Models.Theme
{
    /// <summary>
    /// One break of a gradient brush; its colour is the break's colour, resolved against the theme.
    /// </summary>
    public partial class ThemeGradientBreakViewModel
    {
        public ThemeGradientBreakViewModel(ThemeGradientBreak themeGradientBreak, ThemeData themeData)
            : base(() => themeGradientBreak.Color, themeData)
        {
            _themeGradientBreak = themeGradientBreak;
        }
    }
}
