/*
 * Builds a single FileData from a posted string made of a name, a comma, then Base64 contents;
 * null or empty input gives null.
 */
using System;
using TorveNor.Data.DataTypes;
using TorveNor.Design.Flow.Mapping;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities
{
    public sealed class FileDataValueConverter : IFormValueConverter
    {
        public object Convert(string value, DecisionsType targetType)
        {
            if (!(targetType is DecisionsNativeType) || ((DecisionsNativeType)targetType).ToNativeType() != typeof(FileData))
                throw new InvalidOperationException("You can only use this converter to get a FileData value.");

            if (string.IsNullOrEmpty(value) == true)
                return null;

            // Field 0 becomes FileName and field 1 is Base64-decoded into Contents; a value with
            // no comma throws IndexOutOfRangeException.
            string[] file_definition = value.Split(',');
            return new FileData {
                FileName = file_definition[0],
                Contents = System.Convert.FromBase64String(file_definition[1])
            };
        }
    }
}
