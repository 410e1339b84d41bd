/*
 * Names the side a wizard is placed on; Right is 0.
 */
using TorveNor.Design.Properties;
using TorveNor.Design.Flow;

namespace Welnotec.Designers.Forms.Containers
{
    public enum WizardPosition
    {
        Right,
        Top,
        Bottom,
        Left
    }
}
