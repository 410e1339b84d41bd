// Stand-in for the platform's entity type description: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Folder
{
    public partial class EntityTypeInfo
    {
        /// <summary>The full name of the type.</summary>
        public string EntityTypeName { get; set; }
    }
}
