// Stand-in for the platform framework's ways a folder action search picks items: not the maker's code.

namespace TorveNor.ServiceLayer.Actions
{
    public enum ActionSearchType
    {
        Single,
        Multiple
    }
}
