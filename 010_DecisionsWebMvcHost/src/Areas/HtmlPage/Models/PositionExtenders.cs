/*
 * Flag helpers that reduce a component's position to the edges a child keeps along one axis.
 */
namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
	internal static class PositionExtenders
	{
		/// <summary>
		/// True when every bit of value is set in position; None always passes.
		/// </summary>
		internal static bool TestValue(this SilverFormComponentPosition position, SilverFormComponentPosition value)
		{
			return (position & value) == value;
		}

		internal static SilverFormComponentPosition GetVerticalChildPosition(this SilverFormComponentPosition position, bool top, bool bottom)
		{
			// Keeps Top and Bottom only where they are allowed and present, falling back to
			// Middle. For example, Top|Left gives Top when top is allowed and Middle when it is
			// not.
			SilverFormComponentPosition result = SilverFormComponentPosition.None;
			if (top && position.TestValue(SilverFormComponentPosition.Top))
				result |= SilverFormComponentPosition.Top;
			if (bottom && position.TestValue(SilverFormComponentPosition.Bottom))
				result |= SilverFormComponentPosition.Bottom;
			if (result == SilverFormComponentPosition.None)
				result = SilverFormComponentPosition.Middle;

			return result;
		}

		internal static SilverFormComponentPosition GetHorizontalChildPosition(this SilverFormComponentPosition position, bool left, bool right)
		{
			// Same rule for Left and Right, with Center as the fallback.
			SilverFormComponentPosition result = SilverFormComponentPosition.None;
			if (left && position.TestValue(SilverFormComponentPosition.Left))
				result |= SilverFormComponentPosition.Left;
			if (right && position.TestValue(SilverFormComponentPosition.Right))
				result |= SilverFormComponentPosition.Right;
			if (result == SilverFormComponentPosition.None)
				result = SilverFormComponentPosition.Center;

			return result;
		}
	}
}
