/*
 * Names the two kinds of form visibility rule.
 */
using System.ComponentModel;

namespace Decisions.Silverlight.UI.Forms
{
    public enum FormVisibilityRuleType
    {
        [Description("Enable / Disable")]
        EnableDisable,
        [Description("Hide / Show")]
        HideShow,
        /// <summary>
        /// Alias of EnableDisable, value 0, marked not browsable.
        /// </summary>
        [Browsable(false)]
        EnableComponents = EnableDisable
    }
}
