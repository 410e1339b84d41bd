/*
 * Names three ways a report save can go. The members have no explicit values, so they number in
 * declaration order: OverrideCurrentReport is 0 and SaveAsMyCopy is 2.
 */
using System.Web;
using System.Web.Mvc;
using Decisions.Web.MVC.Host.Controllers;
using TorveNor.Utilities;
using Decisions.Web.Mvc.Host.Models.Theme;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using TorveNor.ServiceLayer.Services.Theme;
using TorveNor.ServiceLayer;
using TorveNor.Utilities.Security;
using TorveNor.ServiceLayer.Services.Form;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public enum SaveReportMode
    {
        OverrideCurrentReport,
        SaveAsInSharedFolder,
        SaveAsMyCopy,
    }
}
