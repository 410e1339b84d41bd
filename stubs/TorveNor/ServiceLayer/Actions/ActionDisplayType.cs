// Stand-in for the platform framework's ActionDisplayType: not the maker's code.
namespace TorveNor.ServiceLayer.Actions
{
    public enum ActionDisplayType
    {
        Hidden,
        Primary,
        Secondary
    }
}
