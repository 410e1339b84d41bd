/*
 * Maps a posted check box list value to the object registered under that key with
 * DynamicObjectContextProvider; a null or empty value gives null.
 */
using System;
using Decisions.Web.Mvc.Host.Models.PropertyGrid;
using TorveNor.Design.Flow.Mapping;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities
{
    public sealed class CheckBoxListConverter : IFormValueConverter
    {
        public object Convert(string value, DecisionsType targetType)
        {
            if (String.IsNullOrEmpty(value))
                return null;

            return DynamicObjectContextProvider.GetRegisteredObject(value);
        }

    }
}
