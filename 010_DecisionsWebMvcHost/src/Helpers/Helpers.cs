using System.Collections.Generic;
using Decisions.Web.Mvc.Host.Models.Theme;
using TorveNor.ServiceLayer.Services.Theme;

namespace Decisions.Web.Mvc.Host.Helpers
{
    public class Helpers
    {
        /// <summary>
        /// Data shared between the actions that render a portal page or form and the ones that run
        /// its rules: "PortalSetup", "Root", "CUSTOMRULES", "VISIBILITYRULES".
        /// </summary>
        public static Dictionary<string, dynamic> RulesData = new Dictionary<string, dynamic>();

        /// <summary>
        /// CSS background for a brush key of the user's theme ("Category.Property"); empty when the
        /// theme has no such brush.
        /// </summary>
        public static string GetStyleForThemeKey(string key)
        {
            ThemeData themeData = Decisions.Web.MVC.Host.Helpers.Helpers.GetUserThemeData(null);
            int dot = key.LastIndexOf('.');
            if (themeData == null || themeData.Brushes == null || dot < 0)
                return string.Empty;
            string category = key.Substring(0, dot), property = key.Substring(dot + 1);
            foreach (ThemeBrush brush in themeData.Brushes)
            {
                if (brush.Category != category || brush.Property != property)
                    continue;
                if (!string.IsNullOrWhiteSpace(brush.Color))
                    return "background:" + new ThemeColorBrushViewModel(brush, themeData) + ";";
                return "background:" + new ThemeGradientBrushViewModel(brush, themeData) + ";";
            }
            return string.Empty;
        }
    }
}
