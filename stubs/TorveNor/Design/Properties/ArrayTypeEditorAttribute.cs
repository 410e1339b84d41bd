// Stand-in for the platform framework's designer attribute for the array editor (the four flags are held as given): not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class ArrayTypeEditorAttribute : Attribute
    {
        public ArrayTypeEditorAttribute(bool canAdd, bool canRemove) : this(canAdd, canRemove, false, false) { }

        public ArrayTypeEditorAttribute(bool canAdd, bool canRemove, bool canReorder, bool canEdit)
        {
            CanAdd = canAdd;
            CanRemove = canRemove;
            CanReorder = canReorder;
            CanEdit = canEdit;
        }

        public bool CanAdd { get; private set; }
        public bool CanRemove { get; private set; }
        public bool CanReorder { get; private set; }
        public bool CanEdit { get; private set; }
    }
}
