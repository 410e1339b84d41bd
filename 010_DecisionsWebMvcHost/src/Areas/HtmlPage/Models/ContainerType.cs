/*
 * Names twelve kinds of layout container. Members number by position, from Canvas at 0 to
 * ScrollPanel at 11.
 */
using System.Web;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
    public enum ContainerType
    {
        Canvas,
        Grid,
        HorizontalStack,
        VerticalStack,
        VerticalSplitPanel,
        HorizontalSplitPanel,
        CurvePanel,
        WizardPanel,
        BackroundContainer,
        HeaderContainer,
        Tab,
        ScrollPanel
    }
}
