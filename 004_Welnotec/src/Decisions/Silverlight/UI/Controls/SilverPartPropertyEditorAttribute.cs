/*
 * Marks a bool? property for the editor whose type name goes to the base constructor, and supplies
 * that editor with three display labels as keyed editor data.
 */
using System;
using System.Collections.Generic;
using TorveNor.Design.Properties;

namespace Decisions.Silverlight.UI.Controls
{
    /// <summary>
    /// Editor of a tri-state part setting (bool?): it offers three choices, the first standing for
    /// null ("use the designer or portal setting"), then true and false.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class SilverPartPropertyEditorAttribute : PropertyEditorDataProviderAttribute
    {
        /// <summary>
        /// Keys of the dictionary GetEditorData returns, one for each label.
        /// </summary>
        public const string DEFAULT_KEY = "DefaultString";
        public const string TRUE_KEY = "TrueString";
        public const string FALSE_KEY = "FalseString";

        private readonly string defaultString;
        private readonly string trueString;
        private readonly string falseString;

        /// <summary>
        /// The three labels are stored as given, null included, and passed on unchanged.
        /// </summary>
        public SilverPartPropertyEditorAttribute(string defaultString, string trueString, string falseString)
            : base("Welnotec.Editors.SilverPartPropertyEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")
        {
            this.defaultString = defaultString;
            this.trueString = trueString;
            this.falseString = falseString;
        }

        /// <summary>
        /// Builds a new dictionary on each call and ignores target and member. Every property with
        /// the same arguments yields the same three entries, such as DefaultString mapped to the
        /// first constructor argument.
        /// </summary>
        public override Dictionary<string, object> GetEditorData(object target, MemberInformation member)
        {
            var data = new Dictionary<string, object>();
            data[DEFAULT_KEY] = defaultString;
            data[TRUE_KEY] = trueString;
            data[FALSE_KEY] = falseString;
            return data;
        }
    }
}
