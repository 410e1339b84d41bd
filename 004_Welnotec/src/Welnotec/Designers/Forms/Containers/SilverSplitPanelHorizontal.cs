/*
 * A horizontal split panel that adds nothing to SilverSplitPanelBase.
 */
using TorveNor.Serialization.Converters.Json;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Designers.Forms.Containers
{
    public class SilverSplitPanelHorizontal : SilverSplitPanelBase
    {
    }
}
