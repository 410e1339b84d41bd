/*
 * Build LayoutElement entries from stack children, one for widths and one for heights, using the
 * child's requested size and bounds when the child is a SilverFormComponentBase.
 */
using System;
using Welnotec.Designers.Forms.Containers;
using Welnotec.Designers.Forms.Containers.Internals;
using Decisions.Silverlight.UI.Forms;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
	public static class LayoutExtenders
	{
		public static LayoutElement GetHorizontalCalcElement(this SilverStackChildInfo control, LayoutElementType type)
		{
			SilverFormComponentBase dc = control.Child as SilverFormComponentBase;
			double reqwidth = 0;

			if (dc != null)
				reqwidth = dc.RequestedWidth;

			// A NaN or infinite requested width becomes 0. A child of another type gets 0 and no
			// min or max, while a component's own bounds are passed as they are.
			if (Double.IsNaN(reqwidth) || Double.IsInfinity(reqwidth))
				reqwidth = 0;

			return new LayoutElement(control.Child, null, type, reqwidth, dc == null ? double.NaN : dc.RequestedMinWidth, dc == null ? double.NaN : dc.RequestedMaxWidth)
			{
				StackChild = control
			};
        }

		public static LayoutElement GetVerticalCalcElement(this SilverStackChildInfo control, LayoutElementType type)
		{
			SilverFormComponentBase dc = control.Child as SilverFormComponentBase;
			double reqheight = 0;

			if (dc != null)
				reqheight = dc.RequestedHeight;

			// Same rules as for the width.
			if (Double.IsNaN(reqheight) || Double.IsInfinity(reqheight))
				reqheight = 0;

			return new LayoutElement(control.Child, null, type, reqheight, dc == null ? double.NaN : dc.RequestedMinHeight, dc == null ? double.NaN : dc.RequestedMaxHeight)
			{
				StackChild = control
			};
		}
	}
}
