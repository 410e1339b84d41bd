namespace Decisions.Web.Mvc.Host.Models
{
    /// <summary>
    /// An item of a reordered list: its key and its value.
    /// </summary>
    public class ReorderItemKeyValuePair
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
