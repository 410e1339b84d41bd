/*
 * Decodes a posted comma-separated string into a byte array, taking the Base64 text from the
 * second field.
 */
using System;
using TorveNor.Design.Flow.Mapping;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities
{
    public sealed class ByteArrayValueConverter : IFormValueConverter
    {
        public object Convert(string value, DecisionsType targetType)
        {
            if (!(targetType is DecisionsNativeType) || ((DecisionsNativeType)targetType).ToNativeType() != typeof(byte))
                throw new InvalidOperationException("You can only use this converter to get a ByteArray value.");

            if (string.IsNullOrEmpty(value) == true)
                return null;

            // The first field is discarded, and a value with no comma throws
            // IndexOutOfRangeException at the index below.
            string[] file_definition = value.Split(',');
            return System.Convert.FromBase64String(file_definition[1]);
        }
    }
}
