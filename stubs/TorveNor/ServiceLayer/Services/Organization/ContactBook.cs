// Stand-in: the platform server's contact details of owners (accounts, folders, ...), one table of
// TorveNor.StandIn.PlatformStore a kind of contact ({OwnerId, Item}). Not the maker's code.
using System.Linq;
using TorveNor.Design.Form;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.Organization
{
    public partial class ContactEntry<T>
    {
        public string OwnerId { get; set; }
        public T Item { get; set; }
    }

    internal static class ContactBook<T> where T : class
    {
        public static void Add(string table, T item, string ownerId)
        {
            lock (PlatformStore.Sync)
            {
                PlatformStore.Table<ContactEntry<T>>(table).Add(new ContactEntry<T> { OwnerId = ownerId, Item = item });
                PlatformStore.Save(table);
            }
        }

        /// <summary>Adds the object being edited in the editing context; null when it isn't of this kind.</summary>
        public static T AddFromEditorContext(string table, AbstractUserContext userContext, string editingContextId, string ownerId)
        {
            DataPair edited = new FormEditServiceClient().GetEditedObject(userContext, editingContextId);
            T item = edited == null ? null : edited.OutputValue as T;
            if (item != null)
                Add(table, item, ownerId);
            return item;
        }

        public static T[] ForOwner(string table, string ownerId)
        {
            lock (PlatformStore.Sync)
                return PlatformStore.Table<ContactEntry<T>>(table).Where(e => e.OwnerId == ownerId).Select(e => e.Item).ToArray();
        }
    }
}
