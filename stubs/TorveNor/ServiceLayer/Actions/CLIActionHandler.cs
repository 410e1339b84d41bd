// Stand-in for the platform framework's command-line handler of an action: not the maker's code.
namespace TorveNor.ServiceLayer.Actions
{
    public partial class CLIActionHandler
    {
        /// <summary>The full name of the client class that runs the action.</summary>
        public string ClassName { get; set; }
    }
}
