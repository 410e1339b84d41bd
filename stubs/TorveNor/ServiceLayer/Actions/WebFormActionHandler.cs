// Stand-in for the platform framework's web-form handler of an action: not the maker's code.
namespace TorveNor.ServiceLayer.Actions
{
    public partial class WebFormActionHandler
    {
        /// <summary>The page that runs the action.</summary>
        public string Url { get; set; }
    }
}
