/*
 * Holds the design-time settings of a form element that shows the current time. It adds a font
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
    public class SilverCurrentTime : ContentBase<Object>
    {
        private LabelAttributes timeFont;

        [PropertyClassification(1, "Time Font Attributes", new String[] { "Common" })]
        [WritableValue()]
        [PropertyEditor("Welnotec.Editors.LabelAttributesEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        public LabelAttributes TextFont
        {
            get { return timeFont; }
            // Setting null stores a new LabelAttributes, so after any set the font is never null.
            set
            {
                if (value == null)
                    timeFont = new LabelAttributes();
                else
                    timeFont = value;
                OnPropertyChanged("TextFont");
            }
        }

        /// <summary>
        /// The auto-property replaces the base TabOrder storage with its own field.
        /// </summary>
        [PropertyHidden()]
        public override int TabOrder
        {
            get;
            set;
        }
    }
}
