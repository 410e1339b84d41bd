/*
 * A grid row definition with no members beyond SilverGridLayoutEntity.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using Welnotec.Designers.Forms.Containers.Internals;

namespace Welnotec.Designers.Forms.Containers
{
    public sealed class SilverGridRow : SilverGridLayoutEntity
    {
        public SilverGridRow() : base()
        {
        }
    }
}
