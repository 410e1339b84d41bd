// Stand-in for the platform's configuration storage client: not the maker's code. Designer
// elements (flows, forms, pages, reports, ...) are rows of the "elements" table of
// TorveNor.StandIn.PlatformStore (StoredElement: the registration, its folder, tags and dates, its
// saved definition and its preview image); folders come from the folder service's "folders".
using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class StoredElement
    {
        public ElementRegistration Registration { get; set; }
        public string[] Tags { get; set; } = new string[0];
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        /// <summary>The element's saved definition (what ObjectGraphSerializer wrote).</summary>
        public byte[] Data { get; set; }
        public byte[] PreviewImage { get; set; }
    }

    public partial class ConfigurationStorageServiceClient
    {
        private static List<StoredElement> Elements { get { return PlatformStore.Table<StoredElement>("elements"); } }

        public ElementRegistration GetByID(AbstractUserContext userContext, string id)
        {
            lock (PlatformStore.Sync)
            {
                StoredElement element = Find(id);
                return element == null ? null : element.Registration;
            }
        }

        public ElementRegistration[] FindConfigurationsInFolderByName(AbstractUserContext userContext, string folderId, string name)
        {
            lock (PlatformStore.Sync)
                return Elements.Select(e => e.Registration).Where(r => r.FolderId == folderId && string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase)).ToArray();
        }

        public byte[] GetConfigurationData(AbstractUserContext userContext, string id)
        {
            lock (PlatformStore.Sync)
            {
                StoredElement element = Find(id);
                if (element == null)
                    throw new ArgumentException("No element " + id);
                return element.Data;
            }
        }

        public byte[] GetAnyConfigurationData(AbstractUserContext userContext, string id)
        {
            return GetConfigurationData(userContext, id);
        }

        public byte[] GetPreviewImage(AbstractUserContext userContext, string id)
        {
            lock (PlatformStore.Sync)
            {
                StoredElement element = Find(id);
                return element == null ? null : element.PreviewImage;
            }
        }

        public DesignerFolderItem[] GetDesignerItems(AbstractUserContext userContext, string folderId)
        {
            lock (PlatformStore.Sync)
                return Elements.Where(e => e.Registration.FolderId == folderId).Select(e => new DesignerFolderItem
                {
                    EntityId = e.Registration.ComponentRegistrationId,
                    Name = e.Registration.Name,
                    ElementType = e.Registration.ElementAttribute.Select(t => t.ToString()).ToArray(),
                    ElementTypeInfo = e.Registration.ElementAttribute.Select(t => t.ToString()).FirstOrDefault(),
                    Tags = e.Tags,
                    HasThumbnail = e.PreviewImage != null,
                    CreatedOn = e.CreatedOn,
                    ModifiedOn = e.ModifiedOn
                }).ToArray();
        }

        public ElementInputTypeDescription GetElementInputTypeDescription(AbstractUserContext userContext, string id)
        {
            ElementRegistration registration = GetByID(userContext, id);
            return registration == null ? null : new ElementInputTypeDescription { TypeDescription = registration.InputData };
        }

        public ElementOutputTypeDescription[] GetElementOutputTypeDescription(AbstractUserContext userContext, string id)
        {
            ElementRegistration registration = GetByID(userContext, id);
            return registration == null ? null : registration.OutcomeData.Select(o => new ElementOutputTypeDescription { PathName = o.OutcomePath, TypeDescriptions = o.OutputData }).ToArray();
        }

        /// <summary>A node for each of the folders, holding its subfolders and its elements of the types asked.</summary>
        public ElementForTree[] GetElementsForTree(AbstractUserContext userContext, string[] folderIds, bool includeShared, bool includeSubFolders, ElementType[] types, IntersectFilter filter)
        {
            lock (PlatformStore.Sync)
            {
                var folders = new FolderServiceClient();
                return (folderIds ?? new string[0]).Select(id => folders.GetByID(userContext, id)).Where(f => f != null)
                    .Select(f => new ElementForTree { Id = f.FolderID, Name = f.EntityName, Children = GetSubElementsForTree(userContext, f.FolderID, includeSubFolders, types, filter) }).ToArray();
            }
        }

        public ElementForTree[] GetSubElementsForTree(AbstractUserContext userContext, string folderId, bool includeSubFolders, ElementType[] types, IntersectFilter filter)
        {
            lock (PlatformStore.Sync)
            {
                var nodes = new List<ElementForTree>();
                if (includeSubFolders)
                    nodes.AddRange(new FolderServiceClient().GetSubFoldersForTree(userContext, folderId)
                        .Select(f => new ElementForTree { Id = f.Folder.FolderID, Name = f.Folder.EntityName, Children = new ElementForTree[0] }));
                nodes.AddRange(Elements.Select(e => e.Registration)
                    .Where(r => r.FolderId == folderId && (types == null || types.Length == 0 || r.ElementAttribute.Any(types.Contains))
                        && (filter == null || filter.RequiredElementTypes == null || filter.RequiredElementTypes.All(r.ElementAttribute.Contains)))
                    .Select(r => new ElementForTree { Id = r.ComponentRegistrationId, Name = r.Name, IsElement = true }));
                return nodes.ToArray();
            }
        }

        private static StoredElement Find(string id)
        {
            return Elements.FirstOrDefault(e => e.Registration != null && e.Registration.ComponentRegistrationId == id);
        }
    }
}
