/*
 * Turns a posted grid form value into grid rows. The value is a comma-separated string whose first
 * two parts are keys for DynamicObjectContextProvider: the registered row array and a registered
 * index. Three parts pick one row, or the whole array in the edit modes. Four parts pick several
 * rows. Any other shape, or a missing registered object, gives null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using Decisions.Web.Mvc.Host.Models.PropertyGrid;
using TorveNor.Design.Flow.Mapping;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities
{
    public sealed class SilverDynamicDataGridConverter : IFormValueConverter
    {
        public object Convert(string value, DecisionsType targetType)
        {
            if (String.IsNullOrEmpty(value))
                return null;

            // Spaces are stripped before splitting so "grid1, map1, InlineEdit" yields clean keys,
            // which also means no part can keep a space.
            string testValue = value.Replace(" ", "");
            string[] values = testValue.Split(',');

            if (values.Length == 3)
            {
                dynamic dynamicDataGrid = DynamicObjectContextProvider.GetRegisteredObject(values[0]);
                dynamic mapProperty = DynamicObjectContextProvider.GetRegisteredObject(values[1]);

                if (dynamicDataGrid != null && mapProperty != null)
                {
                    dynamic[] dynamicObjectsContainer = (dynamic[])dynamicDataGrid;

                    // In the two edit modes the caller gets the whole registered array instead of
                    // one row.
                    if (values[2].Equals("PropertyGridEdit") || values[2].Equals("InlineEdit") && !values[2].Equals("MultipleSelect"))
                    {
                        return dynamicObjectsContainer;
                    }

                    int mappedIndex = System.Convert.ToInt32(mapProperty);

                    // The index is one-based with zero meaning the first row: for three rows, 2
                    // returns element 1, 0 returns element 0 and 4 falls through to null.
                    if (mappedIndex >= 0 && dynamicObjectsContainer.Length >= mappedIndex)
                    {
                        if (mappedIndex > 0)
                        {
                            return dynamicObjectsContainer[mappedIndex - 1];
                        }
                        else if (dynamicObjectsContainer.Length > 0)
                        {
                            return dynamicObjectsContainer[mappedIndex];
                        }
                    }
                }

                return null;
            }

            if (values.Length == 4)
            {
                dynamic dynamicDataGrid = DynamicObjectContextProvider.GetRegisteredObject(values[0]);
                dynamic mapProperty = DynamicObjectContextProvider.GetRegisteredObject(values[1]);

                if (dynamicDataGrid != null && mapProperty != null)
                {
                    dynamic[] dynamicObjectsContainer = (dynamic[])DynamicObjectContextProvider.GetRegisteredObject(values[0]);

                    // The clone has the grid's length, so once cleared, chosen rows fill it from
                    // the front and unused slots stay null.
                    dynamic[] resultHolder = (dynamic[])dynamicObjectsContainer.Clone();

                    //--Clear the cloned container
                    for (var i = 0; i < resultHolder.Length; i++)
                    {
                        resultHolder[i] = null;
                    }

                    int containerlength = System.Convert.ToInt32(mapProperty);

                    if (dynamicObjectsContainer.Length >= 0)
                    {
                        var x = 0;
                        // Each dollar-separated token is a one-based row number: with three rows,
                        // "3$x$1" gives rows 2 and 0 then null, because a token that fails to
                        // parse or is out of range uses no slot.
                        foreach (var singleValue in values[3].Split('$'))
                        {
                            int selectedIndex;
                            if (x < resultHolder.Length
                                && int.TryParse(singleValue, out selectedIndex)
                                && selectedIndex >= 1
                                && selectedIndex <= dynamicObjectsContainer.Length)
                            {
                                resultHolder[x] = dynamicObjectsContainer[selectedIndex - 1];
                                x++;
                            }
                        }
                    }
                    return resultHolder;
                }
                return null;
            }

            return null;
        }

    }
}
