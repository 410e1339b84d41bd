/*
 * Image viewer page part with no members of its own; its constructor only calls the SilverPart
 * constructor.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor;


namespace Welnotec.Components.Page
{
    public class ImageViewerSilverPart : SilverPart
    {
        public ImageViewerSilverPart()
            : base()
        {

        }
    }
}
