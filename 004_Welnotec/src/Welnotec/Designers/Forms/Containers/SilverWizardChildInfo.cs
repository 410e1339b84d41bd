/*
 * Container child info for a wizard that records the child's left and top position, fixed once
 * constructed.
 */
using TorveNor;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.ConfigurationStorage.Serializers;
using TorveNor.Design.Properties;

namespace Welnotec.Designers.Forms.Containers
{
    public sealed class SilverWizardChildInfo : SilverContainerChildInfo
    {
        public double Left { get; private set; }
        public double Top { get; private set; }

        public SilverWizardChildInfo(object child, double left, double top) : base(child)
        {
            Left = left;
            Top = top;
        }
    }
}
