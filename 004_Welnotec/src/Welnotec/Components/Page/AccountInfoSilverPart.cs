/*
 * A page part that inherits all its settings and behavior from SilverPart.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.Properties.Attributes;

namespace Welnotec.Components.Page
{
    public class AccountInfoSilverPart : SilverPart
    {
    }
}
