// Stand-in for the platform framework's data helpers: not the maker's code. GetValue reads a
// property or field of an object by name.
using System;
using System.Reflection;

namespace TorveNor.Utilities.Data
{
    public static partial class DataUtilities
    {
        public static object GetValue(object target, string name, bool throwIfMissing, bool includeNonPublic)
        {
            if (target == null || name == null)
                return null;
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | (includeNonPublic ? BindingFlags.NonPublic : 0);
            PropertyInfo property = target.GetType().GetProperty(name, flags);
            if (property != null)
                return property.GetValue(target, null);
            FieldInfo field = target.GetType().GetField(name, flags);
            if (field != null)
                return field.GetValue(target);
            if (throwIfMissing)
                throw new MissingMemberException(target.GetType().FullName, name);
            return null;
        }

        public static object GetValue(object target, string name)
        {
            return GetValue(target, name, false, false);
        }

        /// <summary>
        /// The public properties of the type as data descriptions (Db: those a stored entity carries,
        /// which for the stand-in are the same).
        /// </summary>
        public static TorveNor.Design.Flow.Mapping.DataDescription[] GetDataDescriptionsForType(TorveNor.Design.Flow.Mapping.DecisionsType type, TorveNor.Design.Flow.Mapping.DataDescriptionType kind)
        {
            Type native = type == null ? null : TorveNor.Utilities.TypeUtilities.FindTypeByFullName(type.FullName, false);
            if (native == null)
                return new TorveNor.Design.Flow.Mapping.DataDescription[0];
            return Array.ConvertAll(native.GetProperties(BindingFlags.Instance | BindingFlags.Public), p => new TorveNor.Design.Flow.Mapping.DataDescription(
                new TorveNor.Design.Flow.Mapping.DecisionsNativeType { FullName = p.PropertyType.FullName }, p.Name, p.PropertyType.IsArray, !p.PropertyType.IsValueType));
        }
    }
}
