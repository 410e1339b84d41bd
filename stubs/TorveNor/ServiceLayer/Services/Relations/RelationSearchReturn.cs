// Stand-in for the platform's relation search result: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Relations
{
    public partial class RelationSearchReturn
    {
        public RelationIdentifier[] RelationIdentifiers { get; set; } = new RelationIdentifier[0];
    }
}
