/*
 * Serves theme assets to the web host: stylesheets rendered from views over the user's theme data,
 * CSS fetched from a theme service, logo images and stored theme images. The Index actions get
 * theme data through a helper and set the CSS content type before rendering a named view. Css and
 * MobileCss take a theme name from the "themename" request cookie or else from portal settings,
 * store it back in the request cookies, then fetch CSS from the theme service and copy its start
 * and stop colors into session state. The logo actions prefer the logo in portal settings and
 * otherwise fall back to a file under the application root.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Decisions.Web.MVC.Host.Content;
using Decisions.Web.Mvc.Host.Caching;
using Decisions.Web.Mvc.Host.Helpers;
using Decisions.Web.Mvc.Host.Models;
using Decisions.Web.Mvc.Host.Models.Theme;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.Theme;
using TorveNor.ServiceLayer.Services.Portal;
using TorveNor.ServiceLayer.Actions.File;
using TorveNor.Design.Properties;
using TorveNor.Data.Api.Tables;

namespace Decisions.Web.MVC.Host.Controllers
{
    public class ThemeController : Controller
    {
        public const string CssMimeType = "text/css";
        public const string PngMimeType = "image/png";
        public const string JpgMimeType = "image/jpg";
        public const string TOP_BAR_VIEW = "TOPBARVIEW";
        /// <summary>
        /// Both default logo paths are relative to the application root and are joined with
        /// Server.MapPath("~") by the logo actions.
        /// </summary>
        public const string DEFAULT_MOBILE_LOGO_PATH = @"Content\Images\Decisions-mobile-logo.jpg";
        public const string DEFAULT_LOGO_PATH = @"css\Images\logo.png";

        public const string DefaultThemeName = "Decisions";

        /// <summary>
        /// The content type is set on Response before the view is returned so the rendered "styles"
        /// view is served as CSS instead of HTML. A null themeName goes straight to the helper,
        /// which resolves the theme itself.
        /// </summary>
        public ActionResult Index( string themeName = null )
        {
            ThemeData model = Helpers.Helpers.GetUserThemeData( themeName );
            var data = new ThemeViewModel(model);

            Response.ContentType = CssMimeType;
            return View("styles", data);
        }

        /// <summary>
        /// Works like Index; only the view name differs.
        /// </summary>
        public ActionResult IndexIE(string themeName = null)
        {
            ThemeData model = Helpers.Helpers.GetUserThemeData(themeName);
            var data = new ThemeViewModel(model);

            Response.ContentType = CssMimeType;
            return View("styles-ie",data);
        }
        /// <summary>
        /// Works like Index, rendering the view used for the portal lock styles.
        /// </summary>
        public ActionResult IndexPortalLock(string themeName = null)
        {
            ThemeData model = Helpers.Helpers.GetUserThemeData(themeName);
            var data = new ThemeViewModel(model);

            Response.ContentType = CssMimeType;
            return View("PortalLock-styles", data);
        }

        public ActionResult MobileCss()
        {
            string theme = null;
            if (Request.Cookies["themename"] != null)
            {
                theme = Request.Cookies["themename"].Value;
            }
            else
            {
                // If the settings call succeeds but returns null or an empty theme, theme stays
                // null here; only an exception sets DefaultThemeName at this point.
                try
                {
                    PortalSettingsServiceClient client = new PortalSettingsServiceClient();
                    PortalSettings settings = client.GetPortalSettings();
                    if (settings != null && !String.IsNullOrEmpty(settings.Theme))
                        theme = settings.Theme;
                }
                catch
                {
                    theme = DefaultThemeName;
                }
            }

            // Seems that the only way to make work the Request.Cookies["themeName"].Value update is when
            // we try to save it.

            if (Request.Cookies["themename"] == null)
                Request.Cookies.Add(new HttpCookie("themename", theme));

            // Setting the value after a possible Add means the request cookie holds the chosen
            // theme in both cases, so later reads of Request.Cookies in this request see it.
            Request.Cookies["themename"].Value = theme;


            ThemeServiceClient serviceClient = new ThemeServiceClient();

            // For example, with no cookie and an empty settings theme, theme is null and the
            // service is asked for "Decisions".
            var cssData = serviceClient.GetMobileTheme(theme ?? DefaultThemeName);
            
            // Colors are written only when non-empty, so values already in session from an earlier
            // request stay in place.
            if (cssData != null)  
            {
                if (!string.IsNullOrEmpty(cssData.StartColor))
                    Session["StartColor"] = cssData.StartColor;

                if (!string.IsNullOrEmpty(cssData.StopColor))
                    Session["StopColor"] = cssData.StopColor;
            }

            // A null result produces an empty response, not an empty stylesheet.
            if(cssData != null) return Content(cssData.Css, CssMimeType);
            else return new EmptyResult();
        }

        /// <summary>
        /// Follows the same steps as MobileCss but asks the service for the desktop theme CSS.
        /// </summary>
        public ActionResult Css()
        {
            string theme = null;
            if (Request.Cookies["themename"] != null)
            {
                theme = Request.Cookies["themename"].Value;
            }
            else
            {
                try
                {
                    PortalSettingsServiceClient client = new PortalSettingsServiceClient();
                    PortalSettings settings = client.GetPortalSettings();
                    if(settings != null && !String.IsNullOrEmpty(settings.Theme))
                        theme = settings.Theme;
                }
                catch
                {
                    theme = DefaultThemeName;
                }
            }

            // Seems that the only way to make work the Request.Cookies["themeName"].Value update is when
            // we try to save it.

            if (Request.Cookies["themename"] == null)
                Request.Cookies.Add(new HttpCookie("themename", theme));
            
            Request.Cookies["themename"].Value = theme;


            ThemeServiceClient serviceClient = new ThemeServiceClient();

            var cssData = serviceClient.GetThemeCss(theme ?? DefaultThemeName);

            if (cssData != null)
            {
                if (!string.IsNullOrEmpty(cssData.StartColor))
                    Session["StartColor"] = cssData.StartColor;

                if (!string.IsNullOrEmpty(cssData.StopColor))
                    Session["StopColor"] = cssData.StopColor;
            }

            if (cssData != null) return Content(cssData.Css, CssMimeType);
            else return new EmptyResult();
        }

        public ActionResult GetLogo()
        {
            PortalSettingsServiceClient client = null;
            PortalSettings portalSetting = null;
            
            // Any exception from the settings service is swallowed, so the action falls through to
            // the theme resource file.
            try
            {
                client = new PortalSettingsServiceClient();
                portalSetting = client.GetPortalSettings();
                if (portalSetting != null)
                    return File(portalSetting.Logo, PngMimeType);
            }
            catch { }

            // The resource location comes back as a full URL; only its absolute path is kept, made
            // app-relative and then mapped to a disk path. For example, in an application rooted
            // at /app, a URL path of /app/css/logo.png becomes ~/css/logo.png before mapping.
            string fullFilePath = ThemeUtils.GetThemeResourceUrl(Server.MapPath("~"),"LogoImage");
            string filePath = Server.MapPath(VirtualPathUtility.ToAppRelative(new Uri(fullFilePath).AbsolutePath));

            // A missing file gives an empty response instead of a not-found status.
            if (System.IO.File.Exists(filePath))
                return File(filePath, PngMimeType);
            else return new EmptyResult();
        }

        /// <summary>
        /// Unlike GetLogo, exceptions from the settings service are not caught here. The fallback
        /// is a JPEG and is served with the JPG type.
        /// </summary>
        public ActionResult GetLogoOrReturnPathForMobile()
        {
            PortalSettingsServiceClient client = new PortalSettingsServiceClient();
            PortalSettings portalSetting = client.GetPortalSettings();
            if (portalSetting != null && portalSetting.Logo!=null)
                return File(portalSetting.Logo, PngMimeType);
            return File(System.IO.Path.Combine(Server.MapPath("~"), DEFAULT_MOBILE_LOGO_PATH), JpgMimeType);
        }

        /// <summary>
        /// Falls back to the PNG logo at DEFAULT_LOGO_PATH when settings or their logo are null.
        /// </summary>
        public ActionResult GetLogoOrReturnDefaultPath()
        {
            PortalSettingsServiceClient client = new PortalSettingsServiceClient();
            PortalSettings portalSetting = client.GetPortalSettings();
            if (portalSetting != null && portalSetting.Logo != null)
                return File(portalSetting.Logo, PngMimeType);
            return File(System.IO.Path.Combine(Server.MapPath("~"), DEFAULT_LOGO_PATH), PngMimeType);
        }

        /// <summary>
        /// A blank id, null data or zero-length data all yield 404. Any returned bytes are labeled
        /// PNG whatever their real format.
        /// </summary>
        public ActionResult Image(string documentId)
        {
            if (!string.IsNullOrWhiteSpace(documentId))
            {
                var client = new ThemeServiceClient();
                var data = client.GetDocumentData(documentId);
                if (data != null && data.Length > 0)
                {
                    return File(data, PngMimeType);
                }
            }
            return HttpNotFound();
        }

    }

    /// <summary>
    /// Describes a theme by name, path and a default flag, plus the fragments that make it up.
    /// </summary>
    class Theme
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public bool IsDefault { get; set; }
        public List<Fragment> Fragments { get; set; }
    }

    /// <summary>
    /// One part of a theme, with its type, path, name, a DependsOn value and a flag for use in the
    /// theme definition.
    /// </summary>
    class Fragment
    {
        public FragmentType Type { get; set; }
        public string Path { get; set; }
        public string Name { get; set; }
        public string DependsOn { get; set; }
        public bool UseInThemeDefinition { get; set; }
    }
}
