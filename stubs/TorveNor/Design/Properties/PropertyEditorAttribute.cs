// Stand-in for the platform framework's designer attribute that names the editor of a property (an assembly-qualified type name): not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class PropertyEditorAttribute : Attribute
    {
        public PropertyEditorAttribute(string editorType)
        {
            EditorType = editorType;
        }

        public string EditorType { get; private set; }
    }
}
