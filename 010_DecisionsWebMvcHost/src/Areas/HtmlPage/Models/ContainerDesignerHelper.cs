/*
 * Builds a CSS border-radius declaration for a container from its corner radii and border width,
 * and defines the CornerRadius value type it reads. GetBorderStyle gives tab containers a default
 * rounding, widens each rounded corner by half the border width, and writes the corners in CSS
 * order: top-left, top-right, bottom-right, bottom-left. If anything throws, all four radii come
 * out as zero.
 */
using Welnotec.Designers.Forms.Containers;
using System;
using System.Globalization;
using System.Web;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
    public static class ContainerDesignerHelper
    {
        /// <summary>
        /// A corner of zero or less stays 0 and gets no border padding, while a positive corner
        /// grows by half the border. Example: radii TL 4, TR 0, BR 4, BL 0 with border 2 give 4 + 1
        /// = 5 for the rounded corners, so the result is "border-radius:5px 0px 5px 0px;".
        /// </summary>
        public static string GetBorderStyle(ContainerType containerType, CornerRadius cornerRadius, double borderWidth)
        {
            try
            {
                string result = string.Empty;
                // Only the top-left corner is tested. A tab whose top-left is 0 therefore has all
                // four corners replaced by 6, even if the other corners were set.
                if (containerType == ContainerType.Tab && cornerRadius.TopLeft == 0)
                {
                    cornerRadius = new CornerRadius(6.0);
                }

                double radiusTopLeft = 0;
                double radiusBottomLeft = 0;
                double radiusTopRight = 0;
                double radiusBottomRight = 0;

                if (cornerRadius.TopLeft > 0)
                {
                    radiusTopLeft = cornerRadius.TopLeft + (borderWidth / 2);
                }
                if (cornerRadius.TopRight > 0)
                {
                    radiusTopRight = cornerRadius.TopRight + (borderWidth / 2);
                }
                // The bottom-right radius is stored in radiusBottomLeft and the bottom-left one in
                // radiusBottomRight. Those variables fill the third and fourth format slots, so
                // the output still follows CSS order: top-left, top-right, bottom-right,
                // bottom-left.
                if (cornerRadius.BottomRight > 0)
                {
                    radiusBottomLeft = cornerRadius.BottomRight + (borderWidth / 2);
                }
                if (cornerRadius.BottomLeft > 0)
                {
                    radiusBottomRight = cornerRadius.BottomLeft + (borderWidth / 2);
                }

                // InvariantCulture keeps a dot as the decimal separator, so 5.5 is written as
                // 5.5px and not 5,5px. The < 0 checks set a radius to 0 when a negative border
                // width pulls it below zero, for example 2 + (-6 / 2) = -1.
                string value = string.Format(CultureInfo.InvariantCulture, "border-radius:{0}px {1}px {2}px {3}px;", radiusTopLeft < 0 ? 0 : radiusTopLeft,
                    radiusTopRight < 0 ? 0 : radiusTopRight, radiusBottomLeft < 0 ? 0 : radiusBottomLeft,
                    radiusBottomRight < 0 ? 0 : radiusBottomRight);
                result = value;
                return value;
            }
            catch (Exception)
            {
                return "border-radius:0px 0px 0px 0px;";
            }
        }
    }

    /// <summary>
    /// Mutable four-corner radius value. As a struct it is copied on assignment and when passed, so
    /// GetBorderStyle replacing its parameter does not change the caller's value.
    /// </summary>
    public struct CornerRadius
    {
        private double bottomLeft;
        private double bottomRight;
        private double topLeft;
        private double topRight;

        /// <summary>
        /// : this() zero-initialises every field first, so the fields are definitely assigned
        /// before the property setters run inside the struct constructor.
        /// </summary>
        public CornerRadius(double uniformValue)
            : this()
        {
            this.BottomLeft = uniformValue;
            this.BottomRight = uniformValue;
            this.TopLeft = uniformValue;
            this.TopRight = uniformValue;
        }

        /// <summary>
        /// Parameters run bottom-left, bottom-right, top-left, top-right, which is not the CSS
        /// order, so positional callers must follow this order.
        /// </summary>
        public CornerRadius(double bottomLeft, double bottomRight, double topLeft, double topRight)
            : this()
        {
            this.BottomLeft = bottomLeft;
            this.BottomRight = bottomRight;
            this.TopLeft = topLeft;
            this.TopRight = topRight;
        }

        public double BottomLeft
        {
            get
            {
                return this.bottomLeft;
            }
            set
            {
                this.bottomLeft = value;
            }
        }
        public double BottomRight
        {
            get
            {
                return this.bottomRight;
            }
            set
            {
                this.bottomRight = value;
            }
        }
        public double TopLeft
        {
            get
            {
                return this.topLeft;
            }
            set
            {
                this.topLeft = value;
            }
        }
        public double TopRight
        {
            get
            {
                return this.topRight;
            }
            set
            {
                this.topRight = value;
            }
        }
    }
}
