// Stand-in for the platform framework's designer attribute for the file content picker: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class FileContentPickerEditorAttribute : Attribute
    {
        public FileContentPickerEditorAttribute(FileType fileType)
        {
            FileType = fileType;
        }

        public FileType FileType { get; private set; }
    }
}
