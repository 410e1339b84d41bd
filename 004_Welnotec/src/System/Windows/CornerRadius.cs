/*
 * A value type holding a separate radius for each of the four corners; the one-argument
 * constructor sets all four to the same value.
 */
using Decisions.Silverlight.UI.Forms;

namespace System.Windows
{
    public struct CornerRadius
    {
        public CornerRadius(double uniformValue) : this()
        {
            this.BottomLeft = uniformValue;
            this.BottomRight = uniformValue;
            this.TopLeft = uniformValue;
            this.TopRight = uniformValue;
        }

        public double BottomLeft { get; set; }
        public double BottomRight { get; set; }
        public double TopLeft { get; set; }
        public double TopRight { get; set; }
    }
}
