/*
 * Declares where a preview is displayed and how navigation opens a target: in a layer, a new
 * window or through portal navigation.
 */
using System.ComponentModel;
using Welnotec.Components.Page.ReportViewer;
using Decisions.Silverlight.UI.Controls;
using Welnotec.Components;
using Welnotec.Components.Page;
using TorveNor;
using TorveNor.Design.Properties;
using System.Drawing.Design;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.ServiceLayer;
using System.Linq.Expressions;
using Decisions.Silverlight.UI.Controls.Matrix;
using TorveNor.ServiceLayer.UserInterface;
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Welnotec.Controls.ReportDesigner
{
    public enum PreviewDisplayMode
    {
        Inline,
        Outside,
        Tooltip,
        /// <summary>
        /// None is 3 here, not last; RightSide is 4.
        /// </summary>
        None,
        RightSide
    }

    public enum NavigateBehavior {
        /// <summary>
        /// Default, 0, has no Description, unlike the other three.
        /// </summary>
        Default = 0,
        [Description("In Layer")]
        Layer = 1,
        [Description("In New Window")]
        Window = 2,
        [Description("Portal Navigation")]
        Portal = 3
    }
}
