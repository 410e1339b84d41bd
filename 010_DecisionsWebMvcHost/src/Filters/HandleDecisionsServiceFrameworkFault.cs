using Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers;
using TorveNor.ServiceLayer.Utilities;
using System;
using System.ServiceModel;
using System.Web.Mvc;
using System.Web.Routing;

namespace Decisions.Web.Mvc.Host.Filters
{
    /// <summary>
    /// Abstract class to help manage handling specific FaultExceptions.  This helper class provides the functionality to serve regular pages to users, as well as load a specific 
    /// ViewModel that requires functionality handled by OnFrameworkFault.
    /// 
    /// To determine how to handle specific Faults, see the TorveNor.ServiceLayer.Utilities.DecisionsErrors file.
    /// </summary>
    public abstract class HandleDecisionsServiceFrameworkFault : FilterAttribute, IExceptionFilter
    {
        public abstract void OnFrameworkFault(ExceptionContext filterContext, FaultException<TorveNor.ServiceLayer.Utilities.FrameworkFault> frameworkFault);

        /// <summary>
        /// Standard OnException function, checks to see if the exceptions if of the specific type and passes off to OnFrameworkFault if that's the case.
        /// If it's not, it handles standard MVC exceptions
        /// </summary>
        void IExceptionFilter.OnException(ExceptionContext filterContext)
        {
            if (filterContext.Exception != null && filterContext.Exception is FaultException<TorveNor.ServiceLayer.Utilities.FrameworkFault>)
            {
                OnFrameworkFault(filterContext, filterContext.Exception as FaultException<TorveNor.ServiceLayer.Utilities.FrameworkFault>);
                return;
            }

            // Needs to handle the standard Fault Handling
            // Fall back to old site behavior of redirecting to commonerrorpage if
            // exception occurred and it was not an Ajax type call
            if (!filterContext.RequestContext.HttpContext.Request.IsAjaxRequest())
            {
                filterContext.ExceptionHandled = true;
                RouteData rd = new RouteData();
                rd.Values.Add("controller", "Page");
                rd.Values.Add("action", "CommonErrorPage");
                rd.Values.Add("exception", filterContext.Exception);
                IController controller = new PageController();
                controller.Execute(new RequestContext(filterContext.HttpContext, rd));
            }
            else if (filterContext.RequestContext.HttpContext.Request.IsAjaxRequest())
            {
                // If exception occurred while handling an AJAX call
                // Send back message and set response code to 500
                filterContext.ExceptionHandled = true;
                RouteData rd = new RouteData();
                rd.Values.Add("controller", "Page");
                rd.Values.Add("action", "AjaxErrorHandling");
                rd.Values.Add("exception", filterContext.Exception);
                IController controller = new PageController();
                controller.Execute(new RequestContext(filterContext.HttpContext, rd));
            }
        }
    }
}
