/*
 * A property editor attribute that names the element registration picker type to its base class.
 * Each constructor ends in the parameterless one, so all of them register the same editor type.
 * GetEditorData hands the editor a new, empty data dictionary.
 */
using System;
using System.Collections.Generic;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;

namespace Welnotec.Editors.Attributes
{
    /// <summary>
    /// At most one instance may be placed on a property or field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class ElementRegistrationPickerEditor : PropertyEditorDataProviderAttribute
    {
        public ElementRegistrationPickerEditor()
            : base("Welnotec.Editors.ElementRegistrationPicker,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")
        {
        }

        /// <summary>
        /// A null array becomes an empty one before it is put into the filter.
        /// </summary>
        public ElementRegistrationPickerEditor(params ElementType[] elementTypes)
            : this(new ElementTypeFilter() { Attributes = elementTypes ?? new ElementType[0] }, elementTypes)
        {
        }

        public ElementRegistrationPickerEditor(BaseElementRegistrationFilter filter, params ElementType[] elementTypes)
            : this()
        {
        }
        
        /// <summary>
        /// A new empty dictionary is built on each call, so callers cannot share or change one
        /// instance.
        /// </summary>
        public override Dictionary<string, object> GetEditorData(object target, TorveNor.Design.Properties.MemberInformation member)
        {
            return new Dictionary<string, object>();
        }


    }
}
