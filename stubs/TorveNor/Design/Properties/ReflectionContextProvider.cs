// Stand-in for the platform framework's property-grid provider over an object: not the maker's
// code. Each public property of the object is a node (a list node for arrays); a path of property
// names leads to the object whose properties are the children.
using System;
using System.Linq;
using System.Reflection;

namespace TorveNor.Design.Properties
{
    public partial class ReflectionContextProvider
    {
        public ReflectionContextProvider(object target)
        {
            Target = target;
        }

        public object Target { get; private set; }

        public ContextNode[] GetRootNodes()
        {
            return NodesOf(Target);
        }

        public ContextNode[] GetChildrenNodes(string[] path)
        {
            return NodesOf(ValueAt(Target, path));
        }

        /// <summary>The value the path of property names leads to from the object; null where the path breaks.</summary>
        public static object ValueAt(object target, string[] path)
        {
            object value = target;
            foreach (string name in path ?? new string[0])
            {
                PropertyInfo property = value == null ? null : value.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
                value = property == null ? null : property.GetValue(value, null);
            }
            return value;
        }

        private static ContextNode[] NodesOf(object value)
        {
            if (value == null)
                return new ContextNode[0];
            return value.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .Select(p => p.PropertyType.IsArray
                    ? new ContextListPropertyNode { Name = p.Name, TypeName = p.PropertyType.FullName }
                    : (ContextNode)new ContextPropertyNode { Name = p.Name, TypeName = p.PropertyType.FullName }).ToArray();
        }
    }
}
