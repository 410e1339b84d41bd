/*
 * Places tab headers at the top or on the left; Top is 0.
 */
using TorveNor.Design.Properties;
using TorveNor.Design.Flow;

namespace Welnotec.Designers.Forms.Containers
{
    public enum TabHeadersPlacement
    {
        Top,
        Left
    }
}
