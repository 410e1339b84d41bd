/*
 * Works out which theme applies to the current request and fetches its data from the theme service
 * with the current user context.
 */
using System.Web;
using Decisions.Web.Security;
using TorveNor.ServiceLayer.Services.Portal;
using TorveNor.ServiceLayer.Services.Theme;

namespace Decisions.Web.MVC.Host.Helpers
{
    public class Helpers
    {
        public const string DefaultThemeName = "Decisions";

        /// <summary>
        /// The theme named, else the one in the "themename" cookie, else the portal settings' theme,
        /// else the default theme.
        /// </summary>
        public static ThemeData GetUserThemeData(string themeName)
        {
            HttpContext context = HttpContext.Current;
            if (string.IsNullOrEmpty(themeName) && context != null && context.Request.Cookies["themename"] != null)
                themeName = context.Request.Cookies["themename"].Value;
            // The portal settings are fetched only when neither the argument nor the cookie names
            // a theme. A null settings object or an empty Theme falls back to DefaultThemeName.
            if (string.IsNullOrEmpty(themeName))
            {
                PortalSettings settings = new PortalSettingsServiceClient().GetPortalSettings();
                themeName = settings != null && !string.IsNullOrEmpty(settings.Theme) ? settings.Theme : DefaultThemeName;
            }
            return new ThemeServiceClient().GetThemeDataByName(UserContextHolder.GetCurrentUserContext(), themeName);
        }
    }
}
