/*
 * Splits a total length among layout elements. DoSizeCalc works on clones and starts each at its
 * desired size. It spreads the leftover (total minus all desired sizes, negative when they
 * overrun) over the resizable elements in proportion to their desired sizes. After each pass,
 * elements pushed past a min or max are clamped, and the clamped amount becomes the next leftover
 * until none remains.
 */
using System;
using System.Collections.Generic;

using Welnotec.Designers.Forms.Containers.Internals;


namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
	public static class LayoutCalculation
	{
		public static List<LayoutElement> DoSizeCalc(double totalSize, List<LayoutElement> rawElements)
		{
			double delSz;

			var elements = GetCopyAndCheckData(totalSize, rawElements, out delSz);
			foreach (var item in elements)
			{
				item.FinalSize = item.DesiredSize;
			}

			// Example: total 300 and two fully resizable elements wanting 100 and 50, the first
			// with max 150. The leftover 150 gives +100 and +50; the first is clamped to 150 and
			// 50 comes back. The next pass gives it all to the second, ending at 150 and 150.
			while (delSz != 0)
			{
				List<double> weights = GetPercentWidthChanges(elements, delSz, true);

				// When no element can take more within its limits, the rest is spread once while
				// ignoring the limits and the loop stops, so some elements can end past a bound.
				if (null == weights)
				{
					weights = GetPercentWidthChanges(elements, delSz, false);

					if (null != weights)
						delSz = AdjustOverflow(delSz, elements, weights, false);

					delSz = 0;
					break;
				}
				else
					delSz = AdjustOverflow(delSz, elements, weights, true);
			}

			return elements;
		}

		/// <summary>
		/// Each weight is the element's desired size over the summed desired sizes of the elements
		/// taking part, and the others get 0. Null means no element takes part or all of them want
		/// 0.
		/// </summary>
		static List<double> GetPercentWidthChanges(List<LayoutElement> elements, double deltaSize, bool respectOverflow)
		{
			List<double> weights = new List<double>();
			double weightedValues = 0;
			Func<LayoutElement, bool> respectOverflowTest;

			//Define a Lambda expression for each case
			if (deltaSize > 0)
				respectOverflowTest = c => c.IsFullMax;
			else
				respectOverflowTest = c => c.IsFullMin;

			for (int i = 0; i < elements.Count; i++)
			{
				if (elements[i].IsResizeable(deltaSize) && (!respectOverflow || !respectOverflowTest(elements[i]))) //no weight if we're respecting overflow and the element is maxed or mined
					weightedValues += elements[i].DesiredSize;
			}

			if (0 == weightedValues)
				return null;

			for (int i = 0; i < elements.Count; i++)
			{
				weights.Add(0);
				if (elements[i].IsResizeable(deltaSize) && (!respectOverflow || !respectOverflowTest(elements[i])))
				{
					//only change if we're not respecting overflow and the element is maxed or mined
					weights[i] = elements[i].DesiredSize / weightedValues;
				}
			}
			return weights;
		}

		static double AdjustOverflow(double OverFlow, List<LayoutElement> O, List<double> P, bool RespectOverflow)
		{
			double Ret = 0;
			for (int i = 0; i < O.Count; i++)
			{
				if (O[i].IsResizeable(OverFlow))
				{
					if (P[i] > 0)
					{
						O[i].FinalSize += P[i] * OverFlow;
					}
				}
				// Every element is clamped, not only the weighted ones, and the signed excesses
				// add up to the next leftover.
				if (RespectOverflow)
					Ret += O[i].ClearOverFlow();
			}
			return Ret;
		}

		/// <summary>
		/// Validates while cloning. A negative desired size, a non-resizable element outside its
		/// bounds, no fully resizable element, or a total of zero or less throws.
		/// </summary>
		static List<LayoutElement> GetCopyAndCheckData(double totalSize, List<LayoutElement> elements, out double AddSz)
		{
			AddSz = totalSize;


			List<LayoutElement> ret = new List<LayoutElement>();
			double numResizeable = 0;

			foreach (var item in elements)
			{
				ret.Add(item.Clone());
				if (item.Type == LayoutElementType.FullyResizeable)
					numResizeable++;

				if (item.DesiredSize < 0)
					throw new Exception("Initial Requested size must be > 0");

				AddSz = AddSz - item.DesiredSize;

				if (!double.IsNaN(item.MaxSize))
				{
					if (item.Type == LayoutElementType.NonResizeable && item.DesiredSize > item.MaxSize)
						throw new Exception("Invalid Input, Initial Reqested value of element is greater then the max!!");
				}

				if (!double.IsNaN(item.MinSize))
				{
					if (item.Type == LayoutElementType.NonResizeable && item.DesiredSize < item.MinSize)
						throw new Exception("Invalid Input, Intial Requested value of element is less then the min!!");
				}
			}

			if (numResizeable == 0)
				throw new Exception("Invalid Element List. It must contatin at least one resizable element");

			if (totalSize <= 0)
				throw new Exception("Invalid Total Size: " + totalSize.ToString());

			return ret;
		}

	}
}
