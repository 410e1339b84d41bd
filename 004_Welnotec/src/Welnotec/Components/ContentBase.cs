/*
 * Adds a type parameter to the form component base and nothing else.
 */
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using Decisions.Silverlight.UI.Forms;

namespace Welnotec.Components
{
	public abstract class ContentBase<T> : SilverFormComponentBase
	{
	}
}
