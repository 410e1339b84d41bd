/*
 * Names how a stack fills its space: scrolling, expanding children then scrolling, fitting
 * children, minimum only or simple.
 */
using Decisions.Silverlight.UI.Controls;
using Decisions.Silverlight.UI.Controls.Containers;
using Decisions.Silverlight.UI.Controls.ControlSets;
using Decisions.Silverlight.UI.Controls.Infrastructure;
using TorveNor;
using TorveNor.Design.Flow;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer;

namespace Welnotec.Designers.Forms.Containers
{
    public enum SilverStackFillMode
    {
        /// <summary>
        /// Scroll is 0, the default of an unset field.
        /// </summary>
        Scroll = 0,
        ExpandChildrenThenScroll = 1,
        FitChildren = 2,
        MinOnly = 3,
        Simple = 4
    }

}
