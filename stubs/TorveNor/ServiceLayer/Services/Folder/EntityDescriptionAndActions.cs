// Stand-in for the platform's entity description with its actions: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class EntityDescriptionAndActions
    {
        public string Description { get; set; }
        public TorveNor.ServiceLayer.Actions.ActionHeader[] ActionHeaders { get; set; }
        public TorveNor.ServiceLayer.Actions.BaseActionType[] Actions { get; set; }
    }
}
