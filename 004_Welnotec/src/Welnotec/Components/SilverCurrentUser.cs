/*
 * Holds the design-time settings of a form element that shows the current user. It adds a font
 * setting and hides the inherited tab order from the property grid.
 */
using System;
using TorveNor.Design.Form;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Properties.Providers;
using TorveNor.ServiceLayer.PropertyEditors.FormElements;
using TorveNor.ServiceLayer.Utilities;
using TorveNor;
using TorveNor.ServiceLayer;
using Decisions.Silverlight.UI.Utilities;
using TorveNor.ServiceLayer.Actions.Common;
using Decisions.Silverlight.UI;
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Welnotec.Components
{
    public class SilverCurrentUser : ContentBase<Object>
    {
        private LabelAttributes userFontAttributes;

        [PropertyEditor("Welnotec.Editors.LabelAttributesEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [WritableValue()]
        [PropertyClassification(1, "User Font Attributes", new String[] { "Common" })]
        public LabelAttributes UserFontAttributes
        {
            get { return userFontAttributes; }
            set
            {
                // Setting null stores a new LabelAttributes, so after any set the font is never
                // null.
                if (value == null)
                    userFontAttributes = new LabelAttributes();
                else
                    userFontAttributes = value;
                OnPropertyChanged("UserFontAttributes");
            }
        }

        /// <summary>
        /// The auto-property replaces the base TabOrder storage with its own field and keeps it out
        /// of the property grid.
        /// </summary>
        [PropertyHidden()]
        public override int TabOrder
        {
            get;
            set;
        }

    }
}
