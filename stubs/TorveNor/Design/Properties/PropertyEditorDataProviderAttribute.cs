// Stand-in for the platform framework's editor attribute that hands its editor data computed from
// the edited object: not the maker's code.
using System.Collections.Generic;

namespace TorveNor.Design.Properties
{
    public abstract partial class PropertyEditorDataProviderAttribute : PropertyEditorAttribute
    {
        protected PropertyEditorDataProviderAttribute(string editorType) : base(editorType) { }

        public abstract Dictionary<string, object> GetEditorData(object target, MemberInformation member);
    }
}
