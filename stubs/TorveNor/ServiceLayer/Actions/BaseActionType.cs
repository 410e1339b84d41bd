// Stand-in for the platform's entity action: not the maker's code.
namespace TorveNor.ServiceLayer.Actions
{
    public partial class BaseActionType
    {
        public string ActionUniqueName { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public int Order { get; set; }
        public EntityActionType Tp { get; set; }
        public ActionDisplayType DisplayType { get; set; }
        public string ActionGroupName { get; set; }
        public MvcActionHandler MvcActionHandler { get; set; }
    }
}
