/*
 * A gradient stop for the colour designer that adds first and last flags and an offset setter that
 * rounds and range-checks through the owning model.
 */
using Decisions.Silverlight.UI.Utilities;
using System;

namespace Decisions.Silverlight.UI.Controls
{
    public class SilverGradientStop : DesignerGradient
    {
        SilverGradientModel model;
        bool isFirst;
        bool isLast;

        /// <summary>
        /// Copies only Color and Offset from the source gradient; the flags start false until the
        /// model recomputes them.
        /// </summary>
        public SilverGradientStop(DesignerGradient designerGradient, SilverGradientModel model)
        {
            this.Color = designerGradient.Color;
            this.Offset = designerGradient.Offset;
            this.model = model;
        }

        public bool IsFirst
        {
            get { return this.isFirst; }
            set
            {
                this.isFirst = value;
                this.OnPropertyChanged("IsFirst");
            }
        }
        public bool IsLast
        {
            get { return this.isLast; }
            set
            {
                this.isLast = value;
                this.OnPropertyChanged("IsLast");
            }
        }
        /// <summary>
        /// Rounds to two decimals, so 0.456 becomes 0.46. With a model, an offset that fails the
        /// neighbour check is dropped silently. The change event is still raised, so bound views
        /// re-read and show the kept value.
        /// </summary>
        public double OffsetValue
        {
            get { return this.Offset; }
            set
            {
        
                var val = Math.Round(value, 2);

                if (this.model != null)
                {
                    if (this.model.IsOffsetValid(this, val))
                        this.Offset = val;
                }
                else
                {
                    this.Offset = val;
                }

                this.OnPropertyChanged("OffsetValue");
            }
        }


        public SilverGradientStop()
        {
        }

        /// <summary>
        /// A new black stop at offset 1 is built on each read, so callers can change it freely.
        /// </summary>
        public static DesignerGradient DefaultGradient
        {
            get { return new DesignerGradient() { Color = "Black", Offset = 1 }; }
        }
    }
}
