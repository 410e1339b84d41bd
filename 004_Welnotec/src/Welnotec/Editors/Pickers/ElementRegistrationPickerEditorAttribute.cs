/*
 * Describes a property editor for picking element registrations and builds the data handed to that
 * editor. Constructors take a system folder, a folder id or neither, plus the allowed element
 * types, and each routes to one protected constructor. That constructor stores these values and
 * sets a shared-folder flag and a show-all flag. GetEditorData packs the types, exactly one root
 * key, the two flags and an optional filter into a dictionary under the public key constants.
 */
using System;
using System.Collections.Generic;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.Folder;

namespace Welnotec.Editors.Pickers
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ElementRegistrationPickerEditorAttribute : PropertyEditorDataProviderAttribute
    {
        public const string ELEMENT_TYPES_KEY = "ElementTypes";
        public const string SYSTEM_FOLDER_KEY = "RootFolder";
        public const string ROOT_FOLDER_ID_KEY = "RootFolderId";
        public const string SHOW_SHARED_FOLDER = "ShowShared";
        public const string SHOW_ALL_FOLDER = "ShowAll";
        public const string FILTER = "Filter";
        
        public SystemFolder? RootFolder { get; private set; }
        public string RootFolderId { get; private set; }
        public ElementType[] ElementTypes { get; private set; }
        public BaseElementRegistrationFilter Filter { get; set; }

        /// <summary>
        /// This private chain supplies the default editor type string, so every public constructor
        /// uses that editor; subclasses can name a different one through the protected constructor.
        /// </summary>
        private ElementRegistrationPickerEditorAttribute(string rootFolderId, SystemFolder? rootFolder, ElementType[] elementTypes)
            : this("Welnotec.Editors.Pickers.ElementRegistrationPickerEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", rootFolderId, rootFolder, elementTypes)
        { }

        public ElementRegistrationPickerEditorAttribute(SystemFolder rootFolder, params ElementType[] elementTypes)
            : this(null, rootFolder, elementTypes)
        { }

        public ElementRegistrationPickerEditorAttribute(string rootFolderId, params ElementType[] elementTypes)
            : this(rootFolderId, null, elementTypes)
        { }

        public ElementRegistrationPickerEditorAttribute(params ElementType[] elementTypes)
            : this(null, null, elementTypes)
        { }

        protected ElementRegistrationPickerEditorAttribute(string className, string rootFolderId, SystemFolder? rootFolder, ElementType[] elementTypes)
            : base(className)
        {
            this.RootFolderId = rootFolderId;
            this.RootFolder = rootFolder;
            this.ElementTypes = elementTypes;
            // The shared folder is shown unless the root is the Shared system folder: a root of
            // SystemFolder.Shared gives false, while no root or a folder id gives true. The flag
            // can still be changed afterwards, for example as a named attribute argument.
            this.ShowSharedFolder = !this.RootFolder.HasValue || this.RootFolder.Value != SystemFolder.Shared;
            this.ShowAllFolders = true;
        }

        public bool ShowSharedFolder { get; set; }
        public bool ShowAllFolders { get; set; }
        
        public override Dictionary<string, object> GetEditorData(object target, MemberInformation member)
        {
            var data = new Dictionary<string, object>();
            // The array is stored as given, so it is empty when no element types were passed.
            data[ELEMENT_TYPES_KEY] = this.ElementTypes;
            // A non-blank id always wins. SYSTEM_FOLDER_KEY is written only when the id is blank
            // and a system folder is set. With neither, ROOT_FOLDER_ID_KEY holds the null or blank
            // id, so exactly one of the two root keys is present.
            if (!string.IsNullOrWhiteSpace(RootFolderId) || !RootFolder.HasValue)
                data[ROOT_FOLDER_ID_KEY] = RootFolderId;
            else data[SYSTEM_FOLDER_KEY] = RootFolder.Value;
            data[SHOW_SHARED_FOLDER] = ShowSharedFolder;
            data[SHOW_ALL_FOLDER] = ShowAllFolders;
            // Filter is added only when set, so a missing FILTER key means no filter was given.
            if(Filter != null)
                data[FILTER] = Filter;
            return data;
        }
    }
}
