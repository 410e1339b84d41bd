// Stand-in for the platform's base of a module's settings: not the maker's code. Settings are an
// entity whose actions the platform offers to administrators; the base class adds none.
using System.Runtime.Serialization;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Utilities;

namespace TorveNor.ServiceLayer
{
    [DataContract]
    public abstract partial class AbstractModuleSettings
    {
        public virtual BaseActionType[] GetActions(AbstractUserContext userContext, EntityActionType[] types)
        {
            return new BaseActionType[0];
        }
    }
}
