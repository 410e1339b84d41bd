// Stand-in for the platform framework's designer attribute for the file picker: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class FilePickerEditorAttribute : Attribute
    {
        public FilePickerEditorAttribute(FileType fileType)
        {
            FileType = fileType;
        }

        public FileType FileType { get; private set; }
    }
}
