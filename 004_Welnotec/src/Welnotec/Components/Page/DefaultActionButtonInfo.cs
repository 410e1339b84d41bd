/*
 * Identifies a default action by its category and name, both stored as WritableValue strings.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Welnotec.Components.Page
{
    [Writable]
    public sealed class DefaultActionButtonInfo
    {

        [WritableValue]
        public string Category {get;set; }

        [WritableValue]
        public string Name { get; set; }


        /// <summary>
        /// Joins the two as Category.Name. The prefix is dropped when Category is blank, and "{No
        /// Action Selected}" replaces a blank Name. Example: "Orders" with a null Name gives
        /// "Orders.{No Action Selected}".
        /// </summary>
        public override string ToString()
        {
            return (string.IsNullOrWhiteSpace(Category) ? string.Empty : $"{Category}.") + (string.IsNullOrWhiteSpace(Name) ? "{No Action Selected}" : Name);
        }
    }
}
