/*
 * Holds the design-time settings of a button that removes rows from a dynamic data grid: a caption
 * and a font. The caption is forwarded to the inherited ComponentName, and the font setter never
 * stores null.
 */
using System;
using TorveNor;
using TorveNor.Design.Form;
using TorveNor.Design.Form.Validation.Rules;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Properties.Providers;
using TorveNor.Design.Properties.Validation.Rules;
using TorveNor.Design.Validation.Rules;
using TorveNor.Utilities.validation.Rules;
using Decisions.Silverlight.UI.Utilities;
using TorveNor.Design.ConfigurationStorage.Attributes;
namespace Welnotec.Components
{
    public class SilverDynamicDataGridRemoveButton : ContentBase<Object>
    {
        [WritableValue()]
        [PropertyEditor("Welnotec.Editors.LabelAttributesEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [PropertyClassification(2, "Button Font Attributes", new string[] { "Common" })]
        public LabelAttributes TextFont
        {
            // Returns null until the setter has run at least once.
            get { return buttonFontAttributes; }
            set
            {
                // Setting null stores a new LabelAttributes, so clearing the font gives the
                // default attributes instead of null.
                if (value == null)
                    buttonFontAttributes = new LabelAttributes();
                else
                    buttonFontAttributes = value;

                OnPropertyChanged("TextFont");
            }
        }

        private bool isFontAttributesInitialized;
        private LabelAttributes buttonFontAttributes;

        [WritableValue()]
        [PropertyClassification(1, "Text", new string[] { "Data" })]
        [EmptyStringRule(BreakLevel.Warning)]
        public string Text
        {
            // The caption is stored as ComponentName; an empty caption gives only a Warning under
            // the EmptyStringRule.
            get { return ComponentName; }
            set { ComponentName = value; }
        }
    }
}
