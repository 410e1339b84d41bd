// Stand-in for the platform's edit action: not the maker's code. Opens the platform's editor for
// an entity of the given type.
using System;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class EditEntityAction : BaseActionType
    {
        public EditEntityAction(Type entityType, string name, string description)
        {
            EntityType = entityType;
            Name = name;
            Description = description;
        }

        public Type EntityType { get; private set; }
    }
}
