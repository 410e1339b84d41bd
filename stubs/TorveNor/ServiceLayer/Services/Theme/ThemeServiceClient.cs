// Stand-in for the platform's theme service client: not the maker's code. Answers from the
// "themes" table (ThemeData rows) and the "themedocuments" table ({Id, Data}: the theme images) of
// TorveNor.StandIn.PlatformStore; the default theme is the portal settings' Theme.
using System.Linq;
using TorveNor.ServiceLayer.Services.Portal;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.Theme
{
    public partial class ThemeDocument
    {
        public string Id { get; set; }
        public byte[] Data { get; set; }
    }

    public partial class ThemeServiceClient
    {
        public ThemeData GetThemeDataByName(AbstractUserContext userContext, string themeName)
        {
            lock (PlatformStore.Sync)
            {
                ThemeData theme = PlatformStore.Table<ThemeData>("themes").FirstOrDefault(t => t.Name == themeName);
                if (theme != null)
                    foreach (ThemeBrush brush in theme.Brushes ?? new ThemeBrush[0])
                        brush.Theme = theme;
                return theme;
            }
        }

        public string[] GetThemeNames(AbstractUserContext userContext)
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Table<ThemeData>("themes").Select(t => t.Name).ToArray();
        }

        public string GetThemeIdByName(AbstractUserContext userContext, string themeName)
        {
            ThemeData theme = GetThemeDataByName(userContext, themeName);
            return theme == null ? null : theme.Id;
        }

        /// <summary>Makes the theme with that ID the portal's theme.</summary>
        public void SetDefaultTheme(AbstractUserContext userContext, string themeId)
        {
            lock (PlatformStore.Sync)
            {
                ThemeData theme = PlatformStore.Table<ThemeData>("themes").FirstOrDefault(t => t.Id == themeId);
                if (theme == null)
                    throw new System.ArgumentException("No theme " + themeId);
                PlatformStore.Single<PortalSettings>("portalsettings").Theme = theme.Name;
                PlatformStore.Save("portalsettings");
            }
        }

        public ThemeData GetThemeCss(string themeName)
        {
            return GetThemeDataByName(null, themeName);
        }

        /// <summary>The theme with its mobile CSS as Css; null when there is no such theme.</summary>
        public ThemeData GetMobileTheme(string themeName)
        {
            ThemeData theme = GetThemeDataByName(null, themeName);
            return theme == null ? null : new ThemeData(theme) { Css = theme.MobileCss, StartColor = theme.StartColor, StopColor = theme.StopColor };
        }

        public byte[] GetDocumentData(string documentId)
        {
            lock (PlatformStore.Sync)
            {
                ThemeDocument document = PlatformStore.Table<ThemeDocument>("themedocuments").FirstOrDefault(d => d.Id == documentId);
                return document == null ? null : document.Data;
            }
        }
    }
}
