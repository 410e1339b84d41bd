// Stand-in for the platform framework's designer attribute for the entity picker (held as given): not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class EntityPickerEditorAttribute : Attribute
    {
        public EntityPickerEditorAttribute(Type[] types, string title, bool allowMultiple, bool allowFolders, bool allowEmpty)
        {
            Types = types;
            Title = title;
            Flags = new[] { allowMultiple, allowFolders, allowEmpty };
        }

        public EntityPickerEditorAttribute(string folderTypeName, string entityTypeName, string filter, string title, bool flag1, bool flag2, bool flag3)
        {
            TypeNames = new[] { folderTypeName, entityTypeName };
            Filter = filter;
            Title = title;
            Flags = new[] { flag1, flag2, flag3 };
        }

        public Type[] Types { get; private set; }
        public string[] TypeNames { get; private set; }
        public string Filter { get; private set; }
        public string Title { get; private set; }
        public bool[] Flags { get; private set; }
    }
}
