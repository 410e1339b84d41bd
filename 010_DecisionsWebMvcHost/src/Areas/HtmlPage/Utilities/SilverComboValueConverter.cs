/*
 * Maps a posted "index,key" pair to one element of an object array registered with
 * DynamicObjectContextProvider under that key.
 */
using System;
using TorveNor.Design.Flow.Mapping;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities
{
    public sealed class SilverComboValueConverter : IFormValueConverter
    {
        public object Convert(string value, DecisionsType targetType)
        {
            if (value == null || value.Length == 0) {
                return null;
            }
            int index = System.Convert.ToInt32(value.Split(',')[0]);
            // A negative index, a missing array or an index past the end all give null; for "2,k",
            // element 2 is returned only if the array has at least three items.
            if (index > -1)
            {
                object[] array = (object[])Host.Models.PropertyGrid.DynamicObjectContextProvider.GetRegisteredObject(value.Split(',')[1]);
                if (array != null && array.Length > index)
                    return array[index];
            }
            return null;
        }
    }
}
