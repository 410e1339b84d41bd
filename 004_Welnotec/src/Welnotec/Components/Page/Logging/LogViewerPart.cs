/*
 * Declares a page part with no settings or behavior of its own beyond SilverPart; its constructor
 * only calls the base.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.Properties;
using Decisions.Silverlight.UI;
using TorveNor.Design.Properties.Attributes;

namespace Welnotec.Components.Page.Logging
{
    public class LogViewerPart : SilverPart
    {
        
        public LogViewerPart()
            : base()
        {
           
        }

    }
}
