// Stand-in for the platform's configuration storage client: not the maker's code. Designer
// elements (flows, forms, pages, reports, ...) are rows of the "elements" table of
// TorveNor.StandIn.PlatformStore (StoredElement: the registration, its folder, tags and dates, its
// saved definition and its preview image); folders come from the folder service's "folders". The
// calls only the CLI makes answer only a user context whose credentials are right.
using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor.Design.Flow.Mapping;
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

    public partial class ConfigurationStorageServiceClient : TorveNor.StandIn.StandInServiceClient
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
                return Elements.Select(e => e.Registration).Where(r => r.EntityFolderID == folderId && string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase)).ToArray();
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
                return Elements.Where(e => e.Registration.EntityFolderID == folderId).Select(e => new DesignerFolderItem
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
            return registration == null ? null : new ElementInputTypeDescription { TypeDescription = TypeDescriptions(registration.InputData) };
        }

        public ElementOutputTypeDescription[] GetElementOutputTypeDescription(AbstractUserContext userContext, string id)
        {
            ElementRegistration registration = GetByID(userContext, id);
            return registration == null ? null : registration.OutcomeData.Select(o => new ElementOutputTypeDescription { PathName = o.OutcomePath, TypeDescriptions = TypeDescriptions(o.OutputData) }).ToArray();
        }

        /// <summary>The type description of each piece of data: the data itself as its parent node, its members as child nodes.</summary>
        private static DataDescription[] TypeDescriptions(DataDescription[] data)
        {
            return (data ?? new DataDescription[0]).Select(d => new DataDescription { ParentNode = d, IsComplexType = d.IsComplexType, ChildNodes = d.ChildNodes }).ToArray();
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
                    .Where(r => r.EntityFolderID == folderId && (types == null || types.Length == 0 || r.ElementAttribute.Any(types.Contains))
                        && (filter == null || filter.RequiredElementTypes == null || filter.RequiredElementTypes.All(r.ElementAttribute.Contains)))
                    .Select(r => new ElementForTree { Id = r.ComponentRegistrationId, Name = r.Name, IsElement = true }));
                return nodes.ToArray();
            }
        }

        public ElementRegistration FindConfigurationInFolderByNameAndClassName(AbstractUserContext userContext, string folderId, string name, string className)
        {
            lock (PlatformStore.Sync)
            {
                Authentication.AccountIDFor(userContext);
                return Elements.Select(e => e.Registration).FirstOrDefault(r => r.EntityFolderID == folderId && r.Name == name && r.ClassName == className);
            }
        }

        /// <summary>Adds a registration, or replaces the one with the same ComponentRegistrationId.</summary>
        public void Save(AbstractUserContext userContext, ElementRegistration registration)
        {
            lock (PlatformStore.Sync)
            {
                Authentication.AccountIDFor(userContext);
                if (registration.ComponentRegistrationId == null)
                    registration.ComponentRegistrationId = Guid.NewGuid().ToString();
                StoredElement element = Find(registration.ComponentRegistrationId);
                if (element == null)
                    Elements.Add(element = new StoredElement { CreatedOn = DateTime.Now });
                element.Registration = registration;
                element.ModifiedOn = DateTime.Now;
                PlatformStore.Save("elements");
            }
        }

        public void Delete(AbstractUserContext userContext, string componentRegistrationId)
        {
            lock (PlatformStore.Sync)
            {
                Authentication.AccountIDFor(userContext);
                Elements.RemoveAll(e => e.Registration != null && e.Registration.ComponentRegistrationId == componentRegistrationId);
                PlatformStore.Save("elements");
            }
        }

        private static StoredElement Find(string id)
        {
            return Elements.FirstOrDefault(e => e.Registration != null && e.Registration.ComponentRegistrationId == id);
        }
    }
}
