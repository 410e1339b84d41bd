/*
 * Turns a posted masked-textbox string into its URL-decoded form, and returns null for null or
 * empty input whatever the target type.
 */
using System;
using TorveNor.Design.Flow.Mapping;
using System.Web;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities
{
    public sealed class AdvancedMaskedTextboxValueConverter : IFormValueConverter
    {
        public object Convert(string value, DecisionsType targetType)
        {
            if (value == null || value.Length == 0) {
                return null;
            }

            return HttpUtility.UrlDecode(value);
        }
    }
}
