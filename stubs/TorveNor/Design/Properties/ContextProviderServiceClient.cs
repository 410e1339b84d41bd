// Stand-in for the platform's property-grid (context provider) service client: not the maker's
// code. An editor is registered over an editing context of FormEditServiceClient (the "editors"
// table of TorveNor.StandIn.PlatformStore: {EditorId, ContextId}); snapshots describe the edited
// object's properties (with the data their editor attributes hand the editor), and values are set on
// it through property paths and saved with the context.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TorveNor.Design.Form;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;
using TorveNor.Utilities;

namespace TorveNor.Design.Properties
{
    public partial class RegisteredEditor
    {
        public string EditorId { get; set; }
        public string ContextId { get; set; }
    }

    public partial class ContextProviderServiceClient
    {
        private readonly FormEditServiceClient contexts = new FormEditServiceClient();

        public string RegisterEditor(AbstractUserContext userContext, string contextId)
        {
            lock (PlatformStore.Sync)
            {
                if (contexts.GetEditedObject(userContext, contextId) == null)
                    throw new ArgumentException("No editing context " + contextId);
                var editor = new RegisteredEditor { EditorId = Guid.NewGuid().ToString(), ContextId = contextId };
                PlatformStore.Table<RegisteredEditor>("editors").Add(editor);
                PlatformStore.Save("editors");
                return editor.EditorId;
            }
        }

        public ContextProviderNode GetSnapshot(AbstractUserContext userContext, string editorId)
        {
            return GetPartialSnapshot(userContext, editorId, new string[0]);
        }

        /// <summary>The node of the object at the path, with a child for each of its properties.</summary>
        public ContextProviderNode GetPartialSnapshot(AbstractUserContext userContext, string editorId, string[] path)
        {
            lock (PlatformStore.Sync)
            {
                var provider = new ReflectionContextProvider(Edited(userContext, editorId).OutputValue);
                object target = ReflectionContextProvider.ValueAt(provider.Target, path);
                ValidationIssue[] issues = target == null ? new ValidationIssue[0] : ValidationEngine.RunRulesOnObject(target) ?? new ValidationIssue[0];
                ContextNode[] nodes = path == null || path.Length == 0 ? provider.GetRootNodes() : provider.GetChildrenNodes(path);
                return new ContextProviderNode
                {
                    Node = path == null || path.Length == 0 ? (ContextNode)new ContextRootNode() : new ContextPropertyNode { Name = path.Last() },
                    Value = new DataPair("value", target),
                    EditorConfigurationValues = path == null || path.Length == 0 ? new DataPair[0]
                        : EditorData(ReflectionContextProvider.ValueAt(provider.Target, path.Take(path.Length - 1).ToArray()), path.Last()),
                    Children = nodes.Select(n => new ContextProviderNode
                    {
                        Node = n,
                        Value = new DataPair("value", ReflectionContextProvider.ValueAt(target, new[] { n.Name })),
                        EditorConfigurationValues = EditorData(target, n.Name),
                        ValidationIssues = issues.Where(i => i != null && i.ReferenceProperty == n.Name).ToArray()
                    }).ToArray()
                };
            }
        }

        /// <summary>Sets the property at the path (its last name) on the object the rest of the path leads to.</summary>
        public void SetValue(AbstractUserContext userContext, string editorId, string[] path, DataPair value)
        {
            lock (PlatformStore.Sync)
            {
                DataPair edited = Edited(userContext, editorId);
                if (path == null || path.Length == 0)
                    edited.OutputValue = value == null ? null : value.OutputValue;
                else
                {
                    object owner = ReflectionContextProvider.ValueAt(edited.OutputValue, path.Take(path.Length - 1).ToArray());
                    PropertyInfo property = Property(owner, path.Last());
                    property.SetValue(owner, Convert(value == null ? null : value.OutputValue, property.PropertyType), null);
                }
                PlatformStore.Save("editcontexts");
            }
        }

        /// <summary>A new editing context over the value of the property at the path.</summary>
        public string CreateContextForProperty(AbstractUserContext userContext, string editorId, string[] path)
        {
            lock (PlatformStore.Sync)
                return contexts.GetEditObjectContext(userContext, new DataPair(path.Last(), ReflectionContextProvider.ValueAt(Edited(userContext, editorId).OutputValue, path)));
        }

        /// <summary>A new editing context over one item of the list at the path.</summary>
        public string CreateContextForPropertyWithIndex(AbstractUserContext userContext, string editorId, string[] path, int index)
        {
            lock (PlatformStore.Sync)
            {
                var list = ReflectionContextProvider.ValueAt(Edited(userContext, editorId).OutputValue, path) as Array;
                if (list == null || index < 0 || index >= list.Length)
                    throw new ArgumentOutOfRangeException("index");
                return contexts.GetEditObjectContext(userContext, new DataPair(path.Last(), list.GetValue(index)));
            }
        }

        /// <summary>Adds a new item of the type named to the list at the path and gives an editing context over it.</summary>
        public string AddValueAndCreateContext(AbstractUserContext userContext, string editorId, string[] path, string itemTypeName)
        {
            lock (PlatformStore.Sync)
            {
                DataPair edited = Edited(userContext, editorId);
                object owner = ReflectionContextProvider.ValueAt(edited.OutputValue, path.Take(path.Length - 1).ToArray());
                PropertyInfo property = Property(owner, path.Last());
                Type itemType = TypeUtilities.FindTypeByFullName(itemTypeName, false) ?? property.PropertyType.GetElementType();
                object item = Activator.CreateInstance(itemType);
                var items = new List<object>(((Array)property.GetValue(owner, null) ?? new object[0]).Cast<object>()) { item };
                Array list = Array.CreateInstance(property.PropertyType.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++)
                    list.SetValue(items[i], i);
                property.SetValue(owner, list, null);
                PlatformStore.Save("editcontexts");
                return contexts.GetEditObjectContext(userContext, new DataPair(path.Last(), item));
            }
        }

        private DataPair Edited(AbstractUserContext userContext, string editorId)
        {
            RegisteredEditor editor = PlatformStore.Table<RegisteredEditor>("editors").FirstOrDefault(e => e.EditorId == editorId);
            DataPair edited = contexts.GetEditedObject(userContext, editor != null ? editor.ContextId : editorId);
            if (edited == null)
                throw new ArgumentException("No editor " + editorId);
            return edited;
        }

        /// <summary>What the editor attribute of the owner's property hands its editor, in the attribute's order.</summary>
        private static DataPair[] EditorData(object owner, string name)
        {
            PropertyInfo property = owner == null ? null : owner.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            var editor = property == null ? null : (PropertyEditorDataProviderAttribute)property.GetCustomAttributes(typeof(PropertyEditorDataProviderAttribute), true).FirstOrDefault();
            return editor == null ? new DataPair[0] : editor.GetEditorData(owner, new MemberInformation()).Select(d => new DataPair(d.Key, d.Value)).ToArray();
        }

        private static PropertyInfo Property(object owner, string name)
        {
            PropertyInfo property = owner == null ? null : owner.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            if (property == null || !property.CanWrite)
                throw new ArgumentException("No property " + name + " to set");
            return property;
        }

        private static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum)
                return Enum.Parse(target, value.ToString());
            if (target == typeof(TimeSpan))
                return TimeSpan.Parse(value.ToString());
            return System.Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
