using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Utilities;

namespace Decisions.CLI.UI.Interfaces
{
    /// <summary>
    /// A command that runs one server action: it is given the user context, the action and the
    /// entity before Execute.
    /// </summary>
    public interface ICLIEntityAction : ICommand
    {
        void SetUserContext(AbstractUserContext userContext);

        void SetEntityAction(BaseActionType action);

        void SetEntityID(string entityId, string entityClassName);
    }
}
