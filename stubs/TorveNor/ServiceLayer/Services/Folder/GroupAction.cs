// Stand-in for the platform's action that applies to several selected entities: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class GroupAction
    {
        public TorveNor.ServiceLayer.Actions.BaseActionType Action { get; set; }
        public EntityTypeAndId[] Entities { get; set; }
        public string Name { get { return Action == null ? null : Action.Name; } }
    }
}
