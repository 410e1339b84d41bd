// Stand-in for the platform's header of a navigate action; Ni holds its target as "folderId|pageName": not the maker's code.
namespace TorveNor.ServiceLayer.Actions
{
    public partial class NavigateActionHeader : ActionHeader
    {
        public string Ni { get; set; }
    }
}
