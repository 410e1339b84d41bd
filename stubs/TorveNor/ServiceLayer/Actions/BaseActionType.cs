// Stand-in for the platform's entity action: not the maker's code. An action an entity offers,
// with the name and description the user sees.
namespace TorveNor.ServiceLayer.Actions
{
    public abstract partial class BaseActionType
    {
        public string Name { get; set; }

        public string Description { get; set; }
    }
}
