using Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers;
using TorveNor.ServiceLayer.Utilities;
using System.Security.Principal;
using System.ServiceModel;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;

namespace Decisions.Web.Mvc.Host.Filters
{
    /// <summary>
    /// This class is used to demonstrate how to handle specific DecisionsService faults using the DecisionsController.
    /// </summary>
    public class HandleInvalidUserSessionException : HandleDecisionsServiceFrameworkFault
    {
        /// <summary>
        /// This function looks at the error codes of a <see cref="FrameworkFault"/> under a <see cref="FaultException"/> and handles specific cases.
        /// </summary>
        public override void OnFrameworkFault(ExceptionContext filterContext, FaultException<TorveNor.ServiceLayer.Utilities.FrameworkFault> frameworkFault)
        {
            switch (frameworkFault.Detail.ErrorCode)
            {
                case 30000:
                case 30001:
                case 30003:

                    // This gets us out of the exception handling, which stops the execution of the original Page,
                    // And what we would all expect, HandleErrorAttribute.
                    filterContext.ExceptionHandled = true;

                    filterContext.Result = new HttpUnauthorizedResult();
                    break;
                default:
                    break;
            }
        }
    }
}
