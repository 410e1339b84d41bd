// Stand-in for the platform framework's designer attribute for the rich text editor: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class RichTextInputEditorAttribute : Attribute
    {
        public RichTextInputEditorAttribute() : this(false) { }

        public RichTextInputEditorAttribute(bool flag)
        {
            Flag = flag;
        }

        public bool Flag { get; private set; }
    }
}
