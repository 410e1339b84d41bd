// Stand-in for the platform's entity header (search and listing rows): not the maker's code.
namespace TorveNor.Data.ORMapper
{
    public partial class EntityHeaderData
    {
        public string Id { get; set; }
        public string EntityName { get; set; }
        public string EntityDescription { get; set; }
        public string FolderID { get; set; }
        public string TypeName { get; set; }
        public string ShortTypeName { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedOnDate { get; set; }
        public string ModifiedBy { get; set; }
        public System.DateTime ModifiedDate { get; set; }
        public bool Hidden { get; set; }
        public string State { get; set; }
    }
}
