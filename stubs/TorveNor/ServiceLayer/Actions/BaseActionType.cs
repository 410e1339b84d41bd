// Stand-in for the platform's entity action: not the maker's code.
namespace TorveNor.ServiceLayer.Actions
{
    public partial class BaseActionType
    {
        public string ActionUniqueName { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public int Order { get; set; }
        /// <summary>The full name of the action's type.</summary>
        public string Tp { get; set; }
        public ActionDisplayType DisplayType { get; set; }
        public string ActionGroupName { get; set; }
        public MvcActionHandler MvcActionHandler { get; set; }
        public string PersistWindowSizeKey { get; set; }
    }
}
