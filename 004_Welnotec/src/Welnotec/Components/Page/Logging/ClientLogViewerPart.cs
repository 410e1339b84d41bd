/*
 * Empty page part deriving from SilverPart with only a parameterless constructor.
 */
namespace Welnotec.Components.Page.Logging
{
    public class ClientLogViewerPart : Decisions.Silverlight.UI.Controls.SilverPart
    {
        public ClientLogViewerPart() { }
    }
}
