/*
 * Splits a posted list value on commas into a string array without trimming, so "a, b" gives "a"
 * and " b"; a null or empty value gives null.
 */
using System;
using TorveNor.Design.Flow.Mapping;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities
{
    public sealed class SilverListConverter : IFormValueConverter
    {
        public object Convert(string value, DecisionsType targetType)
        {
            if (String.IsNullOrEmpty(value))
                return null;
            return value.Split(',');
        }
    }
}
