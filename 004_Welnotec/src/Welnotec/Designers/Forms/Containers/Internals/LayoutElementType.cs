/*
 * Names the sizing kinds of a layout element.
 */
using Decisions.Silverlight.UI.Controls;
using Decisions.Silverlight.UI.Controls.Containers;
using Decisions.Silverlight.UI.Controls.ControlSets;
using Decisions.Silverlight.UI.Controls.Infrastructure;
using TorveNor;
using TorveNor.Design.Flow;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer;

namespace Welnotec.Designers.Forms.Containers.Internals
{
    public enum LayoutElementType
    {
        Fixed,
        Grow,
        Resize,
        // The sizing kinds of the web portal's layout calculation.
        Fill,
        Auto,
        NonResizeable,
        FullyResizeable,
        Shrinkable,
        /// <summary>
        /// StackComputing aliases FullyResizeable, value 6, so both names compare equal and
        /// ToString returns only one of them.
        /// </summary>
        StackComputing = FullyResizeable
    }
}
