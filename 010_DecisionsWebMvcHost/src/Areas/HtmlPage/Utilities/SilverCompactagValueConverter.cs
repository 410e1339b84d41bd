/*
 * Turns a comma-separated list of tag names into a TagData array, with one tag per field in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor.ServiceLayer.Services.Tagging;
using TorveNor.Design.Flow.Mapping;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities
{
    public sealed class SilverCompactagValueConverter : IFormValueConverter
    {
        public object Convert(string value, DecisionsType targetType)
        {
            if (!(targetType is DecisionsNativeType))
                throw new InvalidOperationException("You can only use this converter to get a TagData[] value.");

            List<TagData> result = new List<TagData>();
            // Unlike most of these converters, empty input yields an empty array rather than null.
            if (string.IsNullOrEmpty(value))
                return result.ToArray();
            // Fields are neither trimmed nor deduplicated, so "a, a" gives the tags "a" and " a".
            string[] list = value.Split(',');
            for (int i = 0; i < list.Length; i++)
            {
                result.Add(new TagData { Tag = list[i] });
            }
            return result.ToArray();
        }
    }
}
