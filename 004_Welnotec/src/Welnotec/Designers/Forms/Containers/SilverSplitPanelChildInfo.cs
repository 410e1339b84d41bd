/*
 * Container child info for a split panel that records which panel holds the child. The index is
 * fixed at construction.
 */
using TorveNor;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.ConfigurationStorage.Serializers;
using TorveNor.Design.Properties;

namespace Welnotec.Designers.Forms.Containers
{
    public sealed class SilverSplitPanelChildInfo : SilverContainerChildInfo
    {
        public int PanelIndex { get; private set; }

        /// <summary>
        /// The panel index comes first here, before the child, unlike the other child info
        /// constructors.
        /// </summary>
        public SilverSplitPanelChildInfo(int panel, object child) : base(child)
        {
            this.PanelIndex = panel;
        }
    }
}
