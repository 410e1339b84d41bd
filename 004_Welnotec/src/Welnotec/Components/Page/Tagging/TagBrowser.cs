/*
 * A tagging page part that adds nothing to its SilverPart base.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.Properties;
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Welnotec.Components.Page.Tagging
{
    public class TagBrowser : SilverPart
    {
    }
}
