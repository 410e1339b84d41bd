/*
 * Sizing record for one child in the layout calculation: desired size, optional min and max (NaN
 * means no bound) and the final size the calculation writes. LayoutCalculation uses ClearOverFlow
 * to clamp and IsResizeable to pick which elements take part.
 */
using System;
using System.Linq;
using Welnotec.Designers.Forms.Containers;
using Welnotec.Designers.Forms.Containers.Internals;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
	public sealed class LayoutElement
	{
		public SilverStackChildInfo StackChild;

		public object Tag { get; private set; }
        public LayoutElementType Type { get; private set; }
        public double DesiredSize { get; set; }
        public double MaxSize { get; private set; }
        public double MinSize { get; private set; }
        public double FinalSize { get; set; }
        public int Index { get; set; }
		public string Id { get; set; }

		public LayoutElement(object tag, string id, LayoutElementType type, double desiredSize, double minSize, double maxSize, int index = 0)
		{
			this.Id = id;
            this.Tag = tag;
			this.Type = type;
			this.DesiredSize = desiredSize;
			// Bounds are widened to include the desired size, so desired 100 with min 120 gives
			// min 100. A NaN bound stays NaN because Math.Min and Math.Max return NaN.
			this.MinSize = Math.Min(DesiredSize, minSize);
			this.MaxSize = Math.Max(DesiredSize, maxSize);
            this.Index = index;
			// NaN until a layout pass sets it.
			this.FinalSize = double.NaN;
		}

		public LayoutElement Clone()
		{
			return new LayoutElement(Tag, Id, Type, DesiredSize, MinSize, MaxSize, Index)
			{
				StackChild = StackChild,
			};
		}

		public bool IsFull
        {
            get { return this.IsFullMin || this.IsFullMax; }
        }

        /// <summary>
        /// Exact equality, which holds after ClearOverFlow assigns MaxSize.
        /// </summary>
        public bool IsFullMax
        {
            get { return !double.IsNaN(MaxSize) && this.FinalSize == MaxSize; }
        }

        public bool IsFullMin
        {
            get { return !double.IsNaN(MinSize) && this.FinalSize == MinSize; }
        }

        /// <summary>
        /// Clears any overflowliness in sizing, and returns the amount that must be readded on recursion
        /// </summary>
        public double ClearOverFlow()
        {
            if (Type == LayoutElementType.NonResizeable)
                return 0;

            // Excess past the max is returned positive and excess below the min negative, so the
            // caller can add it straight to the next leftover: final 170 with max 150 returns 20
            // and sets 150.
            double remainder = 0;
            if (!double.IsNaN(MaxSize))
            {
                if (FinalSize > MaxSize)
                {
                    remainder += FinalSize - MaxSize;
                    FinalSize = MaxSize;
                }
            }

            if (!double.IsNaN(MinSize))
            {
                if (FinalSize < MinSize)
                {
                    remainder += FinalSize - MinSize;
                    FinalSize = MinSize;
                }
            }
            return remainder;
        }

        /// <summary>
        /// Non-resizable elements never take part, shrinkable ones only when space is being added,
        /// and fully resizable ones always; any other type throws.
        /// </summary>
        public bool IsResizeable(double deltaSize)
        {
            switch (Type)
            {
                case LayoutElementType.NonResizeable:
                    return false;
                case LayoutElementType.Shrinkable:
                    if (deltaSize > 0)
                        return true;
                    return false;
                case LayoutElementType.FullyResizeable:
                    return true;
                default:
                    throw new Exception("This type is not implemented!");
            }
        }
	}
}
