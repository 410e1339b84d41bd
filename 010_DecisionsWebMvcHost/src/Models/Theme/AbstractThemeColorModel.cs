/*
 * Base for theme color view models: a subclass supplies a function that yields a color string, and
 * the model renders it as CSS rgba text or as #AARRGGBB hex. A color string is a {StaticResource
 * Name} reference into the theme's Colors list, an HTML color, or a known color name. Color calls
 * the function on every read, so nothing is cached.
 */
using System;
using System.Drawing;
using System.Linq;
using TorveNor.ServiceLayer.Services.Theme;

namespace Decisions.Web.Mvc.Host.Models.Theme
{
    public abstract class AbstractThemeColorModel
    {
        // 
        // property(s)
        //

        public string Color
        {
            get
            {
                return _colorFunc();
            }
        }

        //
        // protected
        //

        protected Func<string> _colorFunc = null;
        protected ThemeData _themeData = null;

        protected AbstractThemeColorModel(Func<string> colorFunc, ThemeData themeData)
        {
            if (colorFunc == null)
                throw new ArgumentNullException("colorFunc");
            if (themeData == null)
                throw new ArgumentNullException("themeData");

            this._colorFunc = colorFunc;
            this._themeData = themeData;
        }

        //
        // public
        //

        public static string GetRgbaFromColor(string color, ThemeData themeData)
        {
            if (color.StartsWith("{StaticResource "))
            {
                // Skips the 16-character prefix and drops the closing brace: "{StaticResource
                // Accent}" (23 characters) takes 6 characters from index 16, giving Accent.
                var resourceName = color.Substring(16, color.Length - 1 - 16);
                var themeColor = themeData.Colors.FirstOrDefault(c => string.Equals(c.Name, resourceName));

                // The found value goes straight to HtmlColorToRgba, so a theme color that is
                // itself a reference is not resolved again.
                if (themeColor != null)
                    return HtmlColorToRgba(themeColor.Color);
            }
            else
            {
                return HtmlColorToRgba(color);
            }

            // Reached only for a reference with no matching theme color; the unresolved text goes
            // into a CSS comment after opaque black.
            return @"rgba(0, 0, 0, 1) /*fallback color because color is " + color + " */";
        }

        public static string GetArgbFromColor(string color, ThemeData themeData)
        {
            string retVal;

            if (color.StartsWith("#"))
            {
                retVal = color;
                return retVal;
            }

            if (color.StartsWith("{StaticResource "))
            {
                var resourceName = color.Substring(16, color.Length - 1 - 16);
                var themeColor = themeData.Colors.FirstOrDefault(c => string.Equals(c.Name, resourceName));

                if (themeColor != null)
                {
                    retVal = themeColor.Color;
                    return retVal;
                }
            }

            // Anything else is treated as a color name. An unknown name gives all-zero components,
            // so it and an unmatched reference both become #FF000000. Alpha is always FF: Red
            // gives #FFFF0000 and Transparent gives #FFFFFFFF.
            try
            {
                // hack for color names
                var namedColor = System.Drawing.Color.FromName(color);
                retVal = "#FF" + namedColor.R.ToString("X2") + namedColor.G.ToString("X2") + namedColor.B.ToString("X2");
            }
            catch (Exception)
            {
                retVal = "#FF000000";
            }

            return retVal;
        }
        
        //
        // override(s)
        //

        public override string ToString()
        {
            return GetRgbaFromColor(Color, this._themeData);
        }

        public string ToString(bool hex)
        {
            if (hex)
                return GetArgbFromColor(Color, this._themeData);

            return ToString();
        }

        // 
        // internal
        // 

        internal static string HtmlColorToRgba(string color)
        {
            var c = ColorTranslator.FromHtml(color);
            // Alpha becomes a fraction of 255 computed in decimal, so an alpha of 51 prints as
            // 0.2.
            return string.Format("rgba({0}, {1}, {2}, {3})", c.R, c.G, c.B, c.A / 255.0M);
        }
    }
}
