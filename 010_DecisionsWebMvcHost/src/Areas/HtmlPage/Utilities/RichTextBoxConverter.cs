/*
 * Turns a posted rich text value back into markup by HTML-decoding it, so "&lt;b&gt;" becomes
 * "<b>"; a null or empty value gives null.
 */
using System;
using System.Web;
using TorveNor.Design.Flow.Mapping;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities
{
    public sealed class RichTextBoxConverter : IFormValueConverter
    {
        public object Convert(string value, DecisionsType targetType)
        {
            if (string.IsNullOrEmpty(value))
                return null;
             return System.Web.HttpUtility.HtmlDecode(value);
        }
    }
}
