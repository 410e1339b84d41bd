// Stand-in for the platform framework's designer attribute for the long text editor: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class LongTextPropertyEditorAttribute : Attribute
    {
        public LongTextPropertyEditorAttribute(int lines)
        {
            Lines = lines;
        }

        public int Lines { get; private set; }
    }
}
