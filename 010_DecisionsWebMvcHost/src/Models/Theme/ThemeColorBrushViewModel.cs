/*
 * Wraps a ThemeBrush for a view. The base model gets a delegate that reads the brush's Color name,
 * and ColorValue holds the color string that name resolves to.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using TorveNor.ServiceLayer.Services.Theme;

namespace Decisions.Web.Mvc.Host.Models.Theme
{
    public class ThemeColorBrushViewModel : AbstractThemeColorModel
    {
        public ThemeColorBrushViewModel(ThemeBrush themeBrush, ThemeData themeData)
            : base(() => themeBrush.Color, themeData)
        {
            _themeBrush = themeBrush;
        }

        public string ColorValue { get; set; }

        private ThemeBrush _themeBrush = null;
        public ThemeBrush ThemeBrush
        {
            get
            {
                return _themeBrush;
            }
            set
            {
                _themeBrush = value;
                ThemeData themeData = new ThemeData(_themeBrush.GetMetaData());
                // Rebuilds ThemeData from the brush's metadata and takes the first color whose
                // Name equals the brush's Color. First throws if no entry matches.
                ColorValue = themeData.Colors.First(c => string.Equals(c.Name, _themeBrush.Color)).Color;
            }
        }
    }
}
