/*
 * A configurable button with horizontal and vertical label alignment settings. Each getter treats
 * the enum's default value as unset and reports a fixed fallback instead: Left horizontally and
 * Middle vertically.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using Decisions.Silverlight.UI.Forms;
using Decisions.Silverlight.UI.Controls;
using Welnotec.Components.Page.Components;
using Welnotec.Components;
using Welnotec.Components.Page;

namespace Welnotec.Components.Page
{
    public class NavigateToParentFolder : ConfigurableButton
    {
        #region Parameters
        /// <summary>
        /// Holds default(LabelAlignment) until set, which the getter reads as unset.
        /// </summary>
        private LabelAlignment alignment;
        private LabelVerticalAlignment labelVerticalAlignment;

        [PropertyClassification(0, "Alignment", new string[] { "Common" })]
        [WritableValue]
        public LabelAlignment LabelAlignment
        {
            get
            {
                // A stored default value cannot be told apart from "never set", so it always reads
                // back as Left.
                if(alignment == default(LabelAlignment))
                {
                    return Welnotec.Components.LabelAlignment.Left;
                }
                else
                    return alignment;
            }
            set
            {
                // There is no equality check, so every assignment raises a notification, even when
                // the value is unchanged.
                alignment = value;
                OnPropertyChanged("LabelAlignment");
            }
        }

        [PropertyClassification(1, " Vertical Alignment", new string[] { "Common" })]
        [WritableValue]
        public LabelVerticalAlignment LabelVerticalAlignment
        {
            get
            {
                // As with LabelAlignment, the default enum value reads back as Middle, so the zero
                // value itself can never be reported.
                if(labelVerticalAlignment == default(LabelVerticalAlignment))
                {
                    return Welnotec.Components.LabelVerticalAlignment.Middle;
                }
                else
                    return labelVerticalAlignment;
            }
            set
            {
                labelVerticalAlignment = value;
                OnPropertyChanged("LabelVerticalAlignment");
            }
        }
        #endregion
    }

}
