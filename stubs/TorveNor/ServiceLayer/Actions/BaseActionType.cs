// Stand-in for the platform framework's action base type: not the maker's code. An action that a
// folder, an entity or the whole portal offers; its handlers tell each client how to run it.
namespace TorveNor.ServiceLayer.Actions
{
    public abstract partial class BaseActionType
    {
        public string Name { get; set; }

        public string Description { get; set; }
        public string Category { get; set; }
        /// <summary>The key the client sends back when it reports the action's outcome.</summary>
        public string ActionUniqueName { get; set; }
        public int Order { get; set; }
        /// <summary>The full name of the action's type.</summary>
        public string Tp { get; set; }
        public ActionDisplayType DisplayType { get; set; }
        public string ActionGroupName { get; set; }
        public string PersistWindowSizeKey { get; set; }
        public CLIActionHandler CLIActionHandler { get; set; }
        public WebFormActionHandler WebFormActionHandler { get; set; }
        public MvcActionHandler MvcActionHandler { get; set; }
    }
}
