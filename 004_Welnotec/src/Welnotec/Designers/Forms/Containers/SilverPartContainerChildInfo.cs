/*
 * Container child info for a part container that carries only the child itself.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Designers.Forms.Containers
{
    public sealed class SilverPartContainerChildInfo : SilverContainerChildInfo
    {
        public SilverPartContainerChildInfo(object child) : base(child)
        {
        }
    }
}
