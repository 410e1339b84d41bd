/*
 * Container child info for a stack that carries only the child, with no position data.
 */
using TorveNor;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.ConfigurationStorage.Serializers;
using TorveNor.Design.Properties;

namespace Welnotec.Designers.Forms.Containers
{
    public sealed class SilverStackChildInfo : SilverContainerChildInfo
    {
        public SilverStackChildInfo(object child) : base(child)
        {
        }
    }
}
