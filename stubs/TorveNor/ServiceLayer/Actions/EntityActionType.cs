// Stand-in for the platform framework's EntityActionType: not the maker's code.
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
        ViewActions
    }
}
