/*
 * Names eleven kinds of fragment, from Colors through SlateDefaults. Members take implicit values
 * in declaration order, so Colors is 0 and SlateDefaults is 10.
 */
using System.Web.Mvc;
using TorveNor.ServiceLayer;
using TorveNor;
using Decisions.Web.Mvc.Host.Models.Theme;
using TorveNor.Utilities.Security;
using TorveNor.ServiceLayer.Services.Theme;

namespace Decisions.Web.MVC.Host.Controllers
{
    public enum FragmentType
    {
        Colors,
        Icons,
        Gradients,
        Fonts,
        Shapes,
        Brushes,
        Images,
        Defaults,
        DesktopDefaults,
        MobileDefaults,
        SlateDefaults,
    }
}
