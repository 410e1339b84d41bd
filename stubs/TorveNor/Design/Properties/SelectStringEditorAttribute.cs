// Stand-in for the platform framework's editor that offers a list of strings to pick from: not
// the maker's code. By default the list is the fixed one given or the value of the named property
// of the edited object; subclasses compute it in GetValues. GetEditorData hands the list to the editor under "Values".
using System.Collections.Generic;
using System.Linq;
using TorveNor.Utilities.Data;

namespace TorveNor.Design.Properties
{
    public enum SelectStringEditorType
    {
        Default,
        DropdownList,
        ComboBox,
        Property,
        Plain
    }

    public partial class SelectStringEditorAttribute : PropertyEditorDataProviderAttribute
    {
        public SelectStringEditorAttribute(SelectStringEditorType editorType) : this(null, editorType) { }

        public SelectStringEditorAttribute(string propertyName, SelectStringEditorType editorType = SelectStringEditorType.Default,
            bool startingValueSelected = false) : base(null)
        {
            PropertyName = propertyName;
            Type = editorType;
            StartingValueSelected = startingValueSelected;
        }

        /// <summary>A fixed list of choices, used when no property names them.</summary>
        public SelectStringEditorAttribute(string[] values) : this(SelectStringEditorType.Default)
        {
            Values = values;
        }

        public string PropertyName { get; private set; }
        public string[] Values { get; private set; }
        public bool IgnoreNulls { get; set; }
        public SelectStringEditorType Type { get; private set; }
        public bool StartingValueSelected { get; private set; }

        protected virtual string[] GetValues(object target, MemberInformation member)
        {
            if (Values != null)
                return Values;
            var values = PropertyName == null ? null : DataUtilities.GetValue(target, PropertyName, false, true) as IEnumerable<string>;
            return values == null ? new string[0] : values.ToArray();
        }

        public override Dictionary<string, object> GetEditorData(object target, MemberInformation member)
        {
            return new Dictionary<string, object> { { "Values", GetValues(target, member) } };
        }
    }
}
