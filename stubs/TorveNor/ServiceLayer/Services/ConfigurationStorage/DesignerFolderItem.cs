// Stand-in for the platform's designer element of a folder: not the maker's code.
using System;
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class DesignerFolderItem
    {
        public string EntityId { get; set; }
        public string Name { get; set; }
        public string ElementTypeInfo { get; set; }
        public string[] ElementType { get; set; } = new string[0];
        public string[] Tags { get; set; } = new string[0];
        public bool HasThumbnail { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
    }
}
