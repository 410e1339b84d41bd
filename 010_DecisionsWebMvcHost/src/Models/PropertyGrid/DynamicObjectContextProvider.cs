/*
 * Keeps objects in one process-wide static dictionary under generated ids, so later calls can find
 * and edit them by id. Registering stores the object under the fixed prefix plus either the given
 * editing id or a new GUID. Lookups, adds and removals all lock the same dictionary.
 * SetDynamicContextValue finds the registered object and assigns one of its properties from a
 * converted string.
 */
using TorveNor.Design.Flow;
using TorveNor.Design.Flow.Mapping.MappingRows;
using TorveNor.Design.Flow.Service.Debug;
using TorveNor.Design.Properties;
using TorveNor.Design.Reflection;
using TorveNor.ServiceLayer.Services.ContextData;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Decisions.Web.Mvc.Host.Models.PropertyGrid
{
    public class DynamicObjectContextProvider
    {
        public static Dictionary<string, object> DynamicObjectHolderDictionary = new Dictionary<string, object>();

        public const string DYNAMIC_CONTEXT_ID = "DynamicContextID_";

        public static string RegisterDynamicObjectContext(object obj, string editingContextId)
        {
            string dynamicContextId = string.Empty;
            if (string.IsNullOrWhiteSpace(editingContextId))
            {
                // With no editing id, the key is the prefix followed by a new GUID's text, so each
                // such registration gets a distinct key.
                dynamicContextId = string.Format($"{DYNAMIC_CONTEXT_ID}{ Guid.NewGuid().ToString()}");

            }
            else
            {
                dynamicContextId = $"{DYNAMIC_CONTEXT_ID}{editingContextId}";

            }
            lock (DynamicObjectHolderDictionary)
            {
                // Add throws if the key already exists, so registering the same editing id twice
                // fails until it is unregistered.
                DynamicObjectHolderDictionary.Add(dynamicContextId, obj);
            }
            return dynamicContextId;
        }

        public static void UnRegisterDynamicObjectContext(string editingContextId)
        {
            lock (DynamicObjectHolderDictionary)
            {
                // Takes the bare editing id and adds the prefix itself, while GetRegisteredObject
                // and SetDynamicContextValue expect the full prefixed id that
                // RegisterDynamicObjectContext returned.
                DynamicObjectHolderDictionary.Remove($"{DYNAMIC_CONTEXT_ID}{editingContextId}");
            }
        }

        public static object GetRegisteredObject(string dynamicEditingContextID)
        {
            lock (DynamicObjectHolderDictionary)
            {
                if (DynamicObjectHolderDictionary.ContainsKey(dynamicEditingContextID))
                {
                    return DynamicObjectHolderDictionary[dynamicEditingContextID];
                }
            }
            return null;
        }

        public static void SetDynamicContextValue(string dynamicEditingContextID, string path, string value)
        {
            object obj = GetRegisteredObject(dynamicEditingContextID);
            // A missing object or a blank path or value makes this a no-op, so a property cannot
            // be set to an empty string here.
            if (obj != null && !string.IsNullOrWhiteSpace(path) && !string.IsNullOrWhiteSpace(value))
            {
                // The property name is the second comma-separated part of path: "x,Count" names
                // Count, and a path with no comma throws IndexOutOfRangeException.
                PropertyInfo objProperty = obj.GetType().GetProperty(path.Split(',')[1]);
                // For a nullable property the string converts to the underlying type, so "5"
                // becomes an int for an int? property.
                object valueForSet = System.Convert.ChangeType(value, Nullable.GetUnderlyingType(objProperty.PropertyType) ?? objProperty.PropertyType);
                objProperty.SetValue(obj, valueForSet, null);
            }
        }
    }
}
