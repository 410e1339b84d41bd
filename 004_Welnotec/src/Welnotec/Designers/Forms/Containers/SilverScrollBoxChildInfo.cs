/*
 * Container child info for a scroll box that records nothing beyond the child passed to the base.
 */
using TorveNor;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.ConfigurationStorage.Serializers;
using TorveNor.Design.Properties;

namespace Welnotec.Designers.Forms.Containers
{
    public sealed class SilverScrollBoxChildInfo : SilverContainerChildInfo
    {
        public SilverScrollBoxChildInfo(object child) : base(child)
        {
        }
    }
}
