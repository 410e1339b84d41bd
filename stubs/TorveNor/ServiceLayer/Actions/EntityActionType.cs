// Stand-in for the platform framework's action kinds: not the maker's code. A client asks for the
// actions of the kinds it can show.
namespace TorveNor.ServiceLayer.Actions
{
    public enum EntityActionType
    {
        None,
        Balloon,
        Copy,
        DefaultGridAction,
        Delete,
        Edit,
        Editing,
        Execute,
        Folder,
        FormInstance,
        Grid,
        Invite,
        Navigate,
        Page,
        ReadOnly,
        Run,
        UseDetail,
        View,
        ViewActions,
        CLI,
        WebForm
    }
}
