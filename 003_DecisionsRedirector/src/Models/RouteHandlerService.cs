/*
 * Gives each matched route a new RouteHandler, which passes the request to Global.ErrorRedirector.
 */
using System;
using System.Web;
using System.Web.Routing;

namespace Decisions.Redirector.Models
{    
    public class RouteHandlerService : IRouteHandler
    {
        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return Activator.CreateInstance(typeof(RouteHandler)) as IHttpHandler;
        }
    }
}
