// Stand-in for the platform framework's object graph serializer: not the maker's code. Stores an
// object graph as UTF-8 JSON. An object of a [Writable] or IWritable type becomes a JSON object
// holding "$type" (its assembly-qualified name) and the values written: first its [WritableValue]
// members by name, then what its Save adds (after BeforeWrite). Reading makes the stored type
// (or the expected one) and calls BeforeRead, fills the [WritableValue] members, then calls Read
// and ReadComplete. Strings, numbers and booleans are stored as they are, lists as JSON arrays,
// other values as {"$type", "$value"} in Json.NET's form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json.Linq;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Utilities;

namespace TorveNor.Design.ConfigurationStorage
{
    public static partial class ObjectGraphSerializer
    {
        private const string TypeKey = "$type";
        private const string ValueKey = "$value";
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static byte[] Serialize(object graph)
        {
            return Encoding.UTF8.GetBytes(ToToken(graph).ToString());
        }

        /// <summary>Reads the stored object into target, which must be of the stored type or a base of it.</summary>
        public static void Deserialize(byte[] data, object target)
        {
            Fill(JObject.Parse(Encoding.UTF8.GetString(data)), target);
        }

        public static void Deserialize<T>(byte[] data, T target)
        {
            Deserialize(data, (object)target);
        }

        internal static JToken ToToken(object value)
        {
            if (value == null)
                return JValue.CreateNull();
            Type type = value.GetType();
            if (value is string || value is bool || value is int || value is long || value is double)
                return new JValue(value);
            if (IsWritable(type))
            {
                var stream = new WriteStream();
                (value as IBeforeWrite)?.BeforeWrite();
                foreach (MemberInfo member in WritableMembers(type))
                    stream.Add(member.Name, member is PropertyInfo ? ((PropertyInfo)member).GetValue(value, null) : ((FieldInfo)member).GetValue(value));
                (value as IWritable)?.Save(stream);
                var result = new JObject { [TypeKey] = type.AssemblyQualifiedName };
                foreach (var pair in stream.Values)
                    result[pair.Key] = ToToken(pair.Value);
                return result;
            }
            if (value is IEnumerable && !(value is byte[]) && !(value is IDictionary))
                return new JArray(((IEnumerable)value).Cast<object>().Select(ToToken));
            return new JObject { [TypeKey] = type.AssemblyQualifiedName, [ValueKey] = JToken.FromObject(value) };
        }

        internal static object FromToken(JToken token, Type expected)
        {
            if (token == null || token.Type == JTokenType.Null)
                return null;
            var obj = token as JObject;
            if (obj != null)
            {
                Type type = obj[TypeKey] == null ? expected : TypeUtilities.FindTypeByFullName((string)obj[TypeKey], true) ?? expected;
                if (obj.Property(ValueKey) != null)
                    return obj[ValueKey].ToObject(type);
                if (!IsWritable(type))
                    return obj.ToObject(type);
                object result = type.GetConstructor(Members & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null || type.IsValueType
                    ? Activator.CreateInstance(type, true) : FormatterServices.GetUninitializedObject(type);
                Fill(obj, result);
                return result;
            }
            var array = token as JArray;
            if (array != null)
            {
                Type element = expected.IsArray ? expected.GetElementType()
                    : expected.IsGenericType ? expected.GetGenericArguments()[0] : typeof(object);
                object[] items = array.Select(t => FromToken(t, element)).ToArray();
                if (expected.IsArray || expected == typeof(object) || expected.IsInterface)
                {
                    Array result = Array.CreateInstance(element, items.Length);
                    Array.Copy(items, result, items.Length);
                    return result;
                }
                var list = (IList)Activator.CreateInstance(expected);
                foreach (object item in items)
                    list.Add(item);
                return list;
            }
            if (expected == typeof(object))
                return ((JValue)token).Value;
            return token.ToObject(expected);
        }

        private static void Fill(JObject data, object target)
        {
            (target as IBeforeRead)?.BeforeRead();
            var stream = new ReadStream(data);
            foreach (MemberInfo member in WritableMembers(target.GetType()))
            {
                var property = member as PropertyInfo;
                var field = member as FieldInfo;
                Type type = property != null ? property.PropertyType : field.FieldType;
                if (!stream.ContainsValue(member.Name) || (property != null && !property.CanWrite))
                    continue;
                object value = stream.GetValue(member.Name, type);
                if (value == null && type.IsValueType && Nullable.GetUnderlyingType(type) == null)
                    continue;
                if (property != null)
                    property.SetValue(target, value, null);
                else
                    field.SetValue(target, value);
            }
            (target as IWritable)?.Read(stream);
            (target as IReadComplete)?.ReadComplete();
        }

        private static bool IsWritable(Type type)
        {
            return typeof(IWritable).IsAssignableFrom(type) || type.IsDefined(typeof(WritableAttribute), true);
        }

        /// <summary>The [WritableValue] properties and fields of the type and its bases, the most derived of each name.</summary>
        private static IEnumerable<MemberInfo> WritableMembers(Type type)
        {
            var names = new HashSet<string>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MemberInfo member in t.GetProperties(Members).Where(p => p.GetIndexParameters().Length == 0).Cast<MemberInfo>().Concat(t.GetFields(Members)))
                {
                    if (Attribute.IsDefined(member, typeof(WritableValueAttribute), true) && names.Add(member.Name))
                        yield return member;
                }
            }
        }
    }
}
