/*
 * Builds one search suggestion from either an entity header or a sub-folder record, copying its
 * name, type names, id and folder id into flat string properties. The two sources fill different
 * subsets. Only the header path sets Description, and only the tagged header constructor sets
 * EntityTags, so both stay null for sub-folders, whose EntityId and FolderId are the same folder
 * id.
 */
using TorveNor.Data.ORMapper;
using TorveNor.ServiceLayer.Services.Folder;

namespace Decisions.Web.Mvc.Host.Models.Search
{
    using Folder = TorveNor.ServiceLayer.Services.Folder.Folder;

    public class EntitySearchSuggestionModel
    {
        public EntitySearchSuggestionModel(EntityHeaderData entityHeaderData)
        {
            // A folder entity points FolderId at itself, not at the folder that holds it; the test
            // compares against the short type name Folder.
            if (entityHeaderData.ShortTypeName == typeof(Folder).Name)
                this.FolderId = entityHeaderData.Id;
            else
                this.FolderId = entityHeaderData.FolderID;

            this.EntityName = entityHeaderData.EntityName;
            this.EntityType = entityHeaderData.ShortTypeName;
            this.Description = entityHeaderData.EntityDescription;
            this.EntityId = entityHeaderData.Id;
            this.EntityTypeName = entityHeaderData.TypeName;
        }

        public EntitySearchSuggestionModel(EntityHeaderData entityHeaderData, string[] tags) : this(entityHeaderData)
        {
            this.EntityTags = tags;
        }

        public EntitySearchSuggestionModel(SubFolderData subFolderData)
        {
            this.FolderId = subFolderData.FolderId;
            this.EntityName = subFolderData.FolderDisplayName;
            this.EntityType = typeof(Folder).Name;
            this.EntityId = subFolderData.FolderId;
            this.EntityTypeName = typeof(Folder).FullName;
        }

        public string FolderId { get; set; }
        public string EntityName { get; set; }
        public string EntityType { get; set; }
        public string Description { get; set; }
        public string EntityId { get; set; }
        public string EntityTypeName { get; set; }
        public string[] EntityTags { get; set; }
    }
}
