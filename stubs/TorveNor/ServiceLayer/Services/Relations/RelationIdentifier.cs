// Stand-in for the platform's relation name and ID: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Relations
{
    public partial class RelationIdentifier
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
