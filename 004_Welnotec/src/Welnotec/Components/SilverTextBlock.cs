/*
 * Provides a text label part that stores its text, label attributes, horizontal and vertical
 * alignment and a translate flag, and can turn itself into an export element for print output.
 * Export copies the text and maps each alignment through a switch onto export alignment values,
 * leaving a value unset when no case matches. Read and Save first call the base implementation and
 * then handle Translate themselves, since that property has no WritableValue attribute. Read only
 * overwrites Translate when the stream holds its key, so data saved without the key keeps the
 * default of true.
 */
using System;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Utilities.validation.Rules;
using TorveNor.Design.Properties;
using Decisions.Silverlight.UI.Utilities;
using TorveNor.Design.Page;
using TorveNor.Design.Page.Layouts;
using TorveNor.Design.ConfigurationStorage;

namespace Welnotec.Components
{
    public class SilverTextBlock : ContentBase<object>, IPrintExport
    {
        /// <summary>
        /// labelAttributes has no initializer and stays null until the Attributes setter runs; the
        /// getter does not substitute a default.
        /// </summary>
        LabelAttributes labelAttributes;

        string text;
        LabelAlignment alignment;
        LabelVerticalAlignment labelVerticalAlignment = LabelVerticalAlignment.Middle;
        private bool translate = true;

        [WritableValue()]
        [PropertyClassification(1, "Text", new string[] { "Data" })]
        [EmptyStringRule()]
        public virtual string Text
        {
            get { return text; }
            set
            {
                // Comparing before storing means that reassigning the same text raises no event.
                if (text != value)
                {
                    text = value;
                    OnPropertyChanged("Text");
                }
            }
        }

        [PropertyClassification(40, "Translate Text", new string[] { "Data" })]
        public bool Translate
        {
            get
            {
                return translate;
            }

            set
            {
                this.ChangeProperty(ref translate, value, nameof(Translate));
            }
        }
        
        [WritableValue]
        [PropertyEditor("Welnotec.Editors.LabelAttributesEditor,Welnotec.Editors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        [PropertyClassification(2, "Label attributes", new[] { "Common" })]
        public LabelAttributes Attributes
        {
            get
            {
                return labelAttributes;
            }

            set
            {
                // A null assignment is replaced by a new LabelAttributes, so the getter never
                // returns null once any set has happened; before the first set it can still be
                // null.
                if (value == null)
                    labelAttributes = new LabelAttributes();
                else
                    labelAttributes = value;

                OnPropertyChanged("Attributes");
            }
        }
        
        [WritableValue()]
        [PropertyClassification(3, "Alignment", new[] { "Common" })]
        public LabelAlignment LabelAlignment
        {
            get
            {
                // Default is read back as Left, so Export never sees Default. The field itself
                // still holds Default.
                if (alignment == LabelAlignment.Default)
                    return LabelAlignment.Left;
                else
                    return alignment;
            }
            set
            {
                alignment = value;
                OnPropertyChanged("LabelAlignment");
            }
        }

        [WritableValue()]
        [PropertyClassification(4, " Vertical Alignment", new[] { "Common" })]
        public LabelVerticalAlignment LabelVerticalAlignment
        {
            get
            {
                // The field starts at Middle, and a stored Default is also read back as Middle.
                if (labelVerticalAlignment == LabelVerticalAlignment.Default)
                    return LabelVerticalAlignment.Middle;
                else
                    return labelVerticalAlignment;
            }
            set
            {
                labelVerticalAlignment = value;
                OnPropertyChanged("LabelVerticalAlignment");
            }
        }
        
        public ExportElement Export(PrintExportContext context)
        {
            // The text is exported as stored; this method applies no translation, even when
            // Translate is true.
            string exportedValue = this.Text; 
            ExportText evt = new ExportText()
            {
                Text = exportedValue
            };
            // Any value other than Left, Center or Right leaves HorizontalAlignment at its initial
            // value.
            switch (this.LabelAlignment)
            {
                case LabelAlignment.Left:
                    evt.HorizontalAlignment = ExportTextAlignment.Left;
                    break;
                case LabelAlignment.Center:
                    evt.HorizontalAlignment = ExportTextAlignment.Center;
                    break;
                case LabelAlignment.Right:
                    evt.HorizontalAlignment = ExportTextAlignment.Right;
                    break;
            }
            // Vertical positions reuse the horizontal export values: Top maps to Left, Middle to
            // Center and Bottom to Right.
            switch (this.LabelVerticalAlignment)
            {
                case LabelVerticalAlignment.Top:
                    evt.VerticalAlignment = ExportTextAlignment.Left;
                    break;
                case LabelVerticalAlignment.Middle:
                    evt.VerticalAlignment = ExportTextAlignment.Center;
                    break;
                case LabelVerticalAlignment.Bottom:
                    evt.VerticalAlignment = ExportTextAlignment.Right;
                    break;
            }
            return evt;
        }

        public override void Read(ReadStream stream)
        {
            base.Read(stream);
            // The ContainsValue guard keeps the field's default of true when the stream has no
            // Translate entry.
            if(stream.ContainsValue("Translate"))
                Translate = stream.GetValue<bool>("Translate");
        }

        public override void Save(WriteStream stream)
        {
            base.Save(stream);
            // The key must match the one Read looks for; changing one key string without the other
            // loses the setting on reload.
            stream.Add("Translate", Translate);
        }
    }
}
