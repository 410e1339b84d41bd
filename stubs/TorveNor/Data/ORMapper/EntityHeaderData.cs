// Stand-in for the platform framework's entity header: not the maker's code. Rows of the table
// "entities" of TorveNor.StandIn.PlatformStore: the entities in the folders.
namespace TorveNor.Data.ORMapper
{
    public partial class EntityHeaderData
    {
        public string Id { get; set; }
        public string EntityName { get; set; }
        public string EntityDescription { get; set; }
        public string FolderID { get; set; }
        /// <summary>The full name of the entity's type.</summary>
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
