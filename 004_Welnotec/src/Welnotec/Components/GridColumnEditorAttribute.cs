/*
 * A property-editor attribute that hands a grid column editor a fixed set of options plus field
 * and type data read from the edited object.
 */
using TorveNor.Design.Properties;
using TorveNor.Utilities.Data;
using System;
using System.Collections.Generic;

namespace Welnotec.Components
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    class GridColumnEditorAttribute : PropertyEditorDataProviderAttribute
    {
        private string fieldsPropertyName;
        private string fieldTypesPropertyName;

        /// <summary>
        /// The two arguments are property names on the target, not values; they are resolved only
        /// when the editor data is requested.
        /// </summary>
        public GridColumnEditorAttribute(string fieldsPropertyName, string fieldTypesPropertyName)
            : base("Welnotec.Components.Editors.GridColumnEditor,Welnotec.Components, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")
        {
            this.fieldsPropertyName = fieldsPropertyName;
            this.fieldTypesPropertyName = fieldTypesPropertyName;
        }

        

        /// <summary>
        /// All four Disable flags are false, so adding, deleting, editing and reordering are all
        /// allowed. "fields" and "types" are read by name from the target at call time through
        /// DataUtilities.GetValue, so they reflect the target's current values.
        /// </summary>
        public override Dictionary<string, object> GetEditorData(object target, MemberInformation member)
        {
            Dictionary<string, object> dataDescriptions = new Dictionary<string, object>();
            
            dataDescriptions["DisableAdd"] = false;
            dataDescriptions["DisableDelete"] = false;
            dataDescriptions["DisableEdit"] = false;
            dataDescriptions["DisableMoveUpDown"] = false;
            dataDescriptions["fields"] = DataUtilities.GetValue(target, this.fieldsPropertyName, false, true);
            dataDescriptions["types"] = DataUtilities.GetValue(target, this.fieldTypesPropertyName, false, true);
            return dataDescriptions;
        }


    }
}
