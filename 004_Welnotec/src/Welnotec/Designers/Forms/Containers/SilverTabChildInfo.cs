/*
 * Container child info for a tab container that records the tab index holding the child, set once
 * at construction.
 */
using TorveNor;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.ConfigurationStorage.Serializers;
using TorveNor.Design.Properties;

namespace Welnotec.Designers.Forms.Containers
{
    public sealed class SilverTabChildInfo : SilverContainerChildInfo
    {
        public int TabIndex { get; private set; }

        public SilverTabChildInfo(object child, int index) : base(child)
        {
            TabIndex = index;
        }
    }
}
