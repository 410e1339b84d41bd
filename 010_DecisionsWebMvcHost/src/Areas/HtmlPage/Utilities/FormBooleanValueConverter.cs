using TorveNor.Design.Flow.Mapping;
using System;
using System.Linq;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities
{
    /// <summary>
    /// Handles converting checkbox values from forms back to boolean values.
    /// </summary>
    public sealed class FormBooleanValueConverter : IFormValueConverter
    {
        /// <summary>
        /// Returns the boolean value of the string value passed in if the targetType is boolean.
        /// </summary>
        /// <param name="value">The string value from the form.</param>
        /// <param name="targetType">The target CLR type.</param>
        /// <returns>The converted value.</returns>
        public object Convert(string value, DecisionsType targetType)
        {
            if (!(targetType is DecisionsNativeType) || ((DecisionsNativeType)targetType).ToNativeType() != typeof(bool))
                throw new InvalidOperationException("You can only use this converter to get a boolean value.");

            // The value "1", or "on" or "true" in any letter case, gives true. Anything else,
            // including null or whitespace, gives false.
            return !string.IsNullOrWhiteSpace(value) && (value == "1" || value.ToLower() == "on" || value.ToLower() == bool.TrueString.ToLower());
        }
    }
    public sealed class FormTimeSpanValueConverter : IFormValueConverter
    {
        /// <summary>
        /// Converts a TimeSpan into a new TimeSpan
        /// </summary>
        /// <param name="value">the string we are going to convert into a timespan</param>
        /// <param name="targetType">The target CLR type.</param>
        /// <returns>The converted value.</returns>
        public object Convert(string value, DecisionsType targetType)
        {
            // The input is expected as "h:m:s", where anything after a space in the seconds part
            // is dropped. For example, "13:05:09 PM" gives 13:05:09 with no AM/PM shift. Fewer
            // than three parts, or a part that is not a number, throws.
            if (!(targetType is DecisionsNativeType) || ((DecisionsNativeType)targetType).ToNativeType() != typeof(TimeSpan))
                throw new InvalidOperationException("You can only use this converter to get a Timespan value.");
            // An empty or null value gives a zero TimeSpan rather than an error.
            if (string.IsNullOrEmpty(value))
                return new TimeSpan(0);

            string[] times = value.Split(':');
            int hr = int.Parse(times[0]);
            int min = int.Parse(times[1]);
            int sec = int.Parse(times[2].Split(' ')[0]);

            return new TimeSpan(hr, min, sec);
        }
    }


    /// <summary>
    /// Handles converting select values to nullable boolean values for display
    /// </summary>
    public sealed class FormNullableBooleanValueConverter : IFormValueConverter
    {
        /// <summary>
        /// Returns the boolean value of the string value passed in if the targetType is boolean.
        /// </summary>
        /// <param name="value">The string value from the form.</param>
        /// <param name="targetType">The target CLR type.</param>
        /// <returns>The converted value.</returns>
        public object Convert(string value, DecisionsType targetType)
        {
            if (!(targetType is DecisionsNativeType) || ((DecisionsNativeType)targetType).ToNativeType() != typeof(bool))
                throw new InvalidOperationException("You can only use this converter to get a bool value.");

            // Only the exact strings "True" and "False" are mapped, and the check is case
            // sensitive. Any other text is returned unchanged as a string.
            if (string.IsNullOrEmpty(value))
                return null;

            if (value == "True")
                return true;

            if (value == "False")
                return false;

            return value;
        }
    }

    /// <summary>
    /// Handles converting select values for PropertyGrid values.
    /// </summary>
    public sealed class PropertyGridValueConverter : IFormValueConverter
    {
        /// <summary>
        /// Returns a valid apporoval chain from the select value.
        /// </summary>
        /// <param name="value">The string value from the form.</param>
        /// <param name="targetType">The target CLR type.</param>
        /// <returns>The converted value.</returns>
        public object Convert(string value, DecisionsType targetType)
        {
            // Any native type is accepted here. Nothing checks for a particular target type.
            if (!(targetType is DecisionsNativeType))
                throw new InvalidOperationException("You can only use this converter to get a ApprovalChain value.");

            if (string.IsNullOrEmpty(value))
                return null;
            // The value is expected as "editId,objectId". A value without a comma throws when
            // parts[1] is read.
            var parts = value.Split(',');

            var obj = Host.Models.PropertyGrid.DynamicObjectContextProvider.GetRegisteredObject(parts[1]);
            var editServiceClient = new TorveNor.Design.Form.FormEditServiceClient();
            var context = Security.UserContextHolder.GetCurrentUserContext();
            var results = editServiceClient.GetEditedObject(context, parts[0]);
            // The registered object found above is replaced by the edited object from the service,
            // so only the service result is returned.
            obj = results.OutputValue;
            return obj;
        }
    }

    /// <summary>
    /// Handles converting JSON arrays of strings.
    /// </summary>
    public sealed class FormStringArrayValueConverter : IFormValueConverter
    {
        #region IFormValueConverter Members

        /// <summary>
        /// Returns a string array from the value passed in if the targetType is string[].
        /// </summary>
        /// <param name="value">The JSON string value from the form.</param>
        /// <param name="targetType">The target CLR type.</param>
        /// <returns>The converted value.</returns>
        public object Convert(string value, DecisionsType targetType)
        {
            // The target type checked is string, not string[], while the result is a string array.
            if (!(targetType is DecisionsNativeType) || ((DecisionsNativeType)targetType).ToNativeType() != typeof(string))
                throw new InvalidOperationException("You can only use this converter to get a string[] value.");

            // Empty input gives an empty array rather than null.
            if (string.IsNullOrEmpty(value))
                return new string[] { };

            // The value is split on commas only, so a stray quote or bracket stays inside the
            // parts. For example, "a,b" gives ["a","b"].
            string[] parts = value.Split(new[] { ',' });
            string[] result = new string[parts.Length];

            for (int i = 0; i < parts.Length; i++)
            {
                result[i] = parts[i];
            }
            
            return result;
        }

        #endregion
    }
}
