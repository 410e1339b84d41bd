/*
 * Helpers for views: one turns an #AARRGGBB string into six-digit RGB hex, and the other copies an
 * anonymous object's properties into an ExpandoObject.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Web.Mvc;

namespace Decisions.Web.Mvc.Host.Utilities
{
    public static class HtmlHelpers
    {
        public static MvcHtmlString ArgbHexToRgbHex(string argbHexString)
        {
            var hex = int.Parse(argbHexString.Replace("#", ""), NumberStyles.HexNumber);
            // Eight hex digits may parse to a negative int, which the mask still handles:
            // #FFFF0000 gives FF0000, without a #.
            return MvcHtmlString.Create((hex & 0x00FFFFFF).ToString("X6"));
        }

        public static System.Dynamic.ExpandoObject ToExpando(this object anonymousObject)
        {
            var anonymousDictionary = HtmlHelper.AnonymousObjectToHtmlAttributes(anonymousObject);
            IDictionary<string, object> expando = new ExpandoObject();
            foreach (var item in anonymousDictionary)
                expando.Add(item);
            return (ExpandoObject)expando;
        }
    }
}
