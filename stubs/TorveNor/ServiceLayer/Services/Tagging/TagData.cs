// Stand-in for the platform's tag of an entity: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Tagging
{
    public partial class TagData
    {
        public string EntityId { get; set; }
        public string EntityTypeName { get; set; }
        public string Tag { get; set; }
    }
}
