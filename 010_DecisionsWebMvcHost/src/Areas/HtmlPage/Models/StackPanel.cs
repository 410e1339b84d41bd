/*
 * Sizes a stack's children along one axis for a fill mode and reports the total through the ref
 * size.
 */
using System.Collections.Generic;

using System.Linq;
using Welnotec.Designers.Forms.Containers;


namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
	public class StackPanel
	{
		public List<LayoutElement> ComputeRequiredSize(ref double size, List<LayoutElement> elements, SilverStackFillMode FillMode)
		{
			// An empty list is returned as it is and size is left unchanged.
			if (elements.Count == 0)
				return elements;


			double RequestedSz = elements.Sum(e => e.DesiredSize);

			switch (FillMode)
			{
				case SilverStackFillMode.MinOnly:
					foreach (var element in elements)
					{
						element.FinalSize = element.DesiredSize;
					}
					break;
				case SilverStackFillMode.Simple:
					// Stretches only when the size is finite and larger than all desired sizes
					// together. DoSizeCalc returns clones, so the caller must use the returned
					// list.
					if (!double.IsPositiveInfinity(size) && size > RequestedSz)
					{
						elements = LayoutCalculation.DoSizeCalc(size, elements);
					}
					else
					{
						foreach (var element in elements)
						{
							element.FinalSize = element.DesiredSize;
						}
					}

					break;
				default:
					elements = LayoutCalculation.DoSizeCalc(size, elements);
					break;
			}

			size = elements.Sum(e => e.FinalSize);
			return elements;
		}
	}
}
