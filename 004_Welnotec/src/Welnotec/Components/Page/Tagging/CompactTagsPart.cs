/*
 * Form component holding label and tag-restriction settings. Label width and label attributes are
 * grouped under "Label", and RestrictByType is shown according to RestrictedTagsOnly and offers a
 * picker of entity types. Each setter raises a change notice under its property name.
 */
using Decisions.Silverlight.UI.Controls;
using Decisions.Silverlight.UI.Forms;
using Decisions.Silverlight.UI.Utilities;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Properties.Attributes.Tagging;

namespace Welnotec.Components.Page.Tagging
{
    public class CompactTagsPart : SilverFormComponentBase
    {
        /// <summary>
        /// Defaults to 0 until a width is assigned.
        /// </summary>
        private double labelWidth;

        private LabelAttributes labelAttributes;

        private bool restrictedTagsOnly;

        private string restrictByType;

        /// <summary>
        /// The editor is named by an assembly-qualified type string, so renaming that type or its
        /// assembly breaks the lookup.
        /// </summary>
        [PropertyEditor("Welnotec.Editors.LabelAttributesEditor, Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [PropertyClassification(2, "Label attributes", new[] { "Label" })]
        [WritableValue]
        public LabelAttributes LabelAttributes
        {
            get
            {
                // The field starts null, so this returns null until the setter runs once.
                return this.labelAttributes;
            }
            set
            {
                // A null assignment is replaced with a new LabelAttributes, so after any
                // assignment the getter returns an instance.
                if (value == null)
                    this.labelAttributes = new LabelAttributes();
                else
                    this.labelAttributes = value;

                this.OnPropertyChanged("LabelAttributes");
            }
        }

        [WritableValue]
        [PropertyClassification(1, "Label width", new[] { "Label" })]
        public double LabelWidth
        {
            get
            {
                return this.labelWidth;
            }
            
            set
            {
                // Exact double comparison: assigning the current width returns early and raises no
                // notice, while a value differing by any amount is stored.
                if (this.LabelWidth == value)
                    return;

                this.labelWidth = value;
                this.OnPropertyChanged("LabelWidth");
            }
        }

        [PropertyClassification(1, "Restrict Tags", new[] { "Restricted Tags Only" })]
        [WritableValue]
        public bool RestrictedTagsOnly
        {
            get { return this.restrictedTagsOnly; }
            set
            {
                this.restrictedTagsOnly = value;
                this.OnPropertyChanged("RestrictedTagsOnly");
            }
        }

        /// <summary>
        /// Uses the same order and label as RestrictedTagsOnly in the same category, so the two
        /// entries sit together.
        /// </summary>
        [PropertyClassification(1, "Restrict Tags", new[] { "Restricted Tags Only" })]
        [PropertyHiddenByValue("RestrictedTagsOnly", true, false)]
        [WritableValue]
        [TypePickerEditor(TypeCategory.Entity)]
        public string RestrictByType
        {
            get { return restrictByType; }
            set
            {
                restrictByType = value;
                OnPropertyChanged("RestrictByType");
            }
        }
    }
}
