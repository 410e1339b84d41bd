// Stand-in for the platform's web handler of an action (the view that runs it): not the maker's code.
namespace TorveNor.ServiceLayer.Actions
{
    public partial class MvcActionHandler
    {
        public string HandlerName { get; set; }
    }
}
