/*
 * A page part that inherits all of its behaviour from SilverPart unchanged.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Utilities.Doc;
using TorveNor.Design.Properties;
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Welnotec.Components.Page
{
    public class SystemInformationPart : SilverPart
    {
    }
}
