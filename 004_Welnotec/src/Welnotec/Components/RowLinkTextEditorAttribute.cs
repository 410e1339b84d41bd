/*
 * Attribute that links a property or field to the row-link text editor type named in the base
 * constructor string. It also supplies that editor with data: the value of another property on the
 * same target, named at construction, plus a formatting flag.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Utilities.Data;
using System;
using System.Collections.Generic;

namespace Welnotec.Components
{
    /// <summary>
    /// AllowMultiple is false, so a member carries at most one of these attributes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    class RowLinkTextEditorAttribute : PropertyEditorDataProviderAttribute
    {
        string fieldsPropertyName;
        bool allowFormatting;

        public RowLinkTextEditorAttribute(string fieldsPropertyName, bool allowFormatting=false)
            : base("Welnotec.Components.Editors.RowLinkTextEditor,Welnotec.Components, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")
        {
            this.fieldsPropertyName = fieldsPropertyName;
            this.allowFormatting = allowFormatting;
        }

        /// <summary>
        /// The named property is read from target on every call, so the editor gets the current
        /// value rather than one captured at construction. Example: RowLinkTextEditor("Fields",
        /// true) yields target.Fields under "fields" and true under "allowFormatting".
        /// </summary>
        public override Dictionary<string, object> GetEditorData(object target, MemberInformation member)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary["fields"] = DataUtilities.GetValue(target, fieldsPropertyName, false, true);
            dictionary["allowFormatting"] = allowFormatting;
            return dictionary;
        }
    }
}
