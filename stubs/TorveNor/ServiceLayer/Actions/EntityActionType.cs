// Stand-in for the platform's kinds of entity action (where an action is shown): not the maker's
// code.
namespace TorveNor.ServiceLayer.Actions
{
    public enum EntityActionType
    {
    }
}
