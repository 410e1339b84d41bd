/*
 * A canvas whose border and corner radius are edited in the designer. It hides the inherited
 * DesignerCornerRadius and BorderWidth by making their setters drop values. In place of the single
 * border width it offers a four-sided Thickness, PanelBorder. PanelBorderWidth averages the four
 * sides, and BorderDesignerColor's visibility is tied to that average. For that reason, setting
 * PanelBorder announces both properties.
 */
using Decisions.Silverlight.UI.UIControl.Charts.Pie;
using TorveNor;
using TorveNor.Design.Properties;
using System;
using System.Windows;
using TorveNor.Design.ConfigurationStorage.Attributes;
using Decisions.Silverlight.UI.Utilities;

namespace Welnotec.Designers.Forms.Containers
{
    public sealed class SilverCurvePanel : SilverCanvas
    {
        /// <summary>
        /// A default Thickness has all sides at zero, so PanelBorderWidth starts at 0.0.
        /// </summary>
        Thickness borderThickness;

        [PropertyHidden]
        public override double DesignerCornerRadius
        {
            get
            {
                // Reads still return the base value, and writes through this property are dropped.
                return base.DesignerCornerRadius;
            }
            set
            {
                // Property hidden
            }
        }

        [PropertyHidden]
        public override double BorderWidth
        {
            get
            {
                // Reads still return the base value, and writes through this property are dropped.
                return base.BorderWidth;
            }
            set
            {
                // Property hidden
            }
        }
        

        [PropertyEditor("Welnotec.Editors.ColorEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [WritableValue]
        [PropertyClassification(1 /*order*/, "Border color", "Display", "Style")]
        [PropertyHiddenByValue("PanelBorderWidth", 0.0, true)]
        public override DesignerColor BorderDesignerColor
        {
            get
            {
                return base.BorderDesignerColor;
            }
            set
            {
                base.BorderDesignerColor = value;
            }
        }


        [PropertyEditor("Welnotec.Editors.ThicknessEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [WritableValue]
        [PropertyClassification(0 /*order*/, "Border", "Display", "Style")]
        public Thickness PanelBorder
        {
            get
            {
                return borderThickness;
            }
            set
            {
                // Thickness equality compares all four sides, so an identical border raises
                // nothing.
                if (borderThickness == value)
                    return;

                borderThickness = value;

                OnPropertyChanged("PanelBorder");

                // Update other property
                OnPropertyChanged("PanelBorderWidth");
            }
        }

        [PropertyHidden]
        public double PanelBorderWidth
        {
            get
            {
                // Example: Left 2, Top 0, Right 2 and Bottom 0 give 4 / 4 = 1.0. With non-negative
                // sides, only an all-zero border averages to 0.0.
                return (borderThickness.Left + borderThickness.Top + borderThickness.Right + borderThickness.Bottom) / 4.0;
            }
        }

        [PropertyEditor("Welnotec.Editors.CornerRadiusEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [WritableValue]
        [PropertyClassification(1 /*order*/, "Corner radius", "Display", "Style")]
        public override CornerRadius CornerRadius
        {
            get
            {
                return base.CornerRadius;
            }
            set
            {
                // The value is passed straight to the base; the override only supplies the editor
                // and classification attributes.
                base.CornerRadius = value;
            }
        }
    }
}
