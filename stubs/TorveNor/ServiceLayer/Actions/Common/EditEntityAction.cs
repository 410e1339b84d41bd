// Stand-in for the platform framework's edit-entity action: not the maker's code. Opens the
// platform's editor for an entity of the given type.
using System;
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class EditEntityAction : BaseActionType
    {
        public EditEntityAction() { }

        public EditEntityAction(Type entityType, string name, string description)
        {
            EntityType = entityType;
            Name = name;
            Description = description;
        }

        public Type EntityType { get; private set; }
    }
}
