// Stand-in for the platform server's actions: not the maker's code. Table "actions": the actions
// that one entity or folder offers (EntityID), that every entity of a type offers (EntityID null,
// EntityTypeName the type's full name) or global actions (both null), of which kinds, with the file
// of a download or open action and the outcome of an action that returns nothing else. Table
// "actioncontexts": the edit contexts registered for the entity edit page.
using Newtonsoft.Json;
using TorveNor.Data.DataTypes;
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.StandIn
{
    public class StoredAction
    {
        public string EntityTypeName { get; set; }
        public string EntityID { get; set; }
        public EntityActionType[] ActionTypes { get; set; }
        public BaseActionType Action { get; set; }
        public FileData File { get; set; }
        public string Outcome { get; set; }

        [JsonIgnore]
        public bool IsGlobal { get { return EntityID == null && EntityTypeName == null; } }
    }

    public class ActionContext
    {
        public string ContextID { get; set; }
        public string ActionUniqueName { get; set; }
        public string EntityID { get; set; }
    }
}
