// Stand-in for the platform's service catalog entry of a folder (a row of the stand-in store's "servicecatalog" table): not the maker's code.
namespace TorveNor.ServiceLayer.Services.ServiceCatalog
{
    public partial class ServiceCatalogItem
    {
        public string Id { get; set; }
        public string FolderId { get; set; }
        public string EntityName { get; set; }
        public int CatalogItemOrder { get; set; }
    }
}
