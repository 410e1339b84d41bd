using System;
using System.IO;
using System.Web;
using System.Web.Mail;
using System.Web.Routing;
using Decisions.Redirector;
using Decisions.Redirector.Models;
using TorveNor.Net;

namespace Decisions.Redirector
{
    public class Global : HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            // Code that runs on application startup
            string knownTypesLocation = System.Web.HttpContext.Current.Server.MapPath("~/SL/Instances/Decisions.CONTROLINSTANCE/KnownTypes");
            RegisterRoutes(RouteTable.Routes);

            // Routes are registered before this check, but a missing KnownTypes folder still fails
            // application start.
            if (!Directory.Exists(knownTypesLocation))
            {
                throw new FileNotFoundException(@"KnownTypes");
            }
            DynamicKnownTypes.GetInstance().Initialize(knownTypesLocation);
            
        }

        //HOT: Adding in Routes for the individual services needing direction to the backservice:
        void RegisterRoutes(RouteCollection routes)
        {
            // Catch-all segments send every path under these prefixes to the same handler, which
            // only runs the error redirect logic.
            routes.Add(new Route("Flows/{*symbol}", new RouteHandlerService()));
            routes.Add(new Route("RunService/{*symbol}", new RouteHandlerService()));
            routes.Add(new Route("PostDataToFlow/{*symbol}", new RouteHandlerService()));
            routes.Add(new Route("LoginUserAndGetSessionId", new RouteHandlerService()));
            routes.Add(new Route("DescribeService", new RouteHandlerService()));
        }

        /// <summary>
        /// Central location for custom error handling logic for HttpExceptions
        /// </summary>
        /// <param name="context"></param>
        public void ErrorRedirector(HttpContext context)
        {
            if (context != null)
            {
                // This can be null when RouteHandler calls in for a route match rather than after
                // an exception.
                Exception lastServerError = context.Server.GetLastError();
                //store error exception details in session
                if (context.Session != null)
                    context.Session["LastServerError"] = lastServerError;

                //check if there was issue with the fetcher
                if (lastServerError != null && lastServerError.Message == "local decisions server is down")
                {
                    //just go straight to unhandled error page in order to have information coming from exception    
                    context.Server.Transfer(context.Request.ApplicationPath + "/Error.aspx");
                    
                }
                else
                {
                    bool redirectToHomePage = false;
                    bool transferErrorHandlerIfUnhandled = false;
                    
                    //go straight to default page if process deciding on the response isn't defined
                    string baseUri = Helper.GetBaseUri();

                    // This is never changed below, so the 500 test in the redirect condition is
                    // always true. The branch then depends only on redirectToHomePage and
                    // transferErrorHandlerIfUnhandled.
                    int serverStatusCode = (int)System.Net.HttpStatusCode.InternalServerError;                    
                    try
                    {                        
                        var aspnetError = lastServerError as HttpException;
                        context.Response.Clear();
                        // The error has to be cleared, otherwise ASP.NET would still render its
                        // own error page after this handler returns.
                        context.Server.ClearError();                        

                        // A null or non-HTTP error leaves both flags false and goes down the
                        // redirect-with-orgURL path. That includes a route hit with no error.
                        if (aspnetError != null)
                        {
                            context.Response.StatusCode = aspnetError.GetHttpCode();
                            
                            switch (context.Response.StatusCode)
                            {
                                //redirect to home page on 404 - page missing                            
                                case (int)System.Net.HttpStatusCode.NotFound:
                                    redirectToHomePage = true;
                                    break;
                                //403 - forbidden 
                                case (int)System.Net.HttpStatusCode.Forbidden:
                                    redirectToHomePage = true;
                                    break;                                
                                default:
                                    // Any HTTP status other than 404 or 403 goes to Error.aspx.
                                    transferErrorHandlerIfUnhandled = true;
                                    break;
                            }                            
                        }

                    }
                    catch(Exception exception)
                    {                        
                        transferErrorHandlerIfUnhandled = true;
                    }

                    // && binds tighter than ||, so this reads as redirectToHomePage ||
                    // (!transferErrorHandlerIfUnhandled).
                    if (redirectToHomePage || serverStatusCode == (int)System.Net.HttpStatusCode.InternalServerError && !transferErrorHandlerIfUnhandled)
                    {
                        //Grab URL and send the originating URL to the default page's lookup
                        try
                        {
                            string[] uriArray = context.Request.Url.ToString().Split(new string[] { baseUri }, StringSplitOptions.RemoveEmptyEntries);
                            // If the request URL is exactly the base URI, nothing is left after
                            // the split, so "/" is sent as the original address.
                            string uriParam = uriArray.Length == 0 ? "/" : uriArray[0];
                            // Response.Redirect ends the request by throwing ThreadAbortException.
                            // The empty catch absorbs it.
                            context.Response.Redirect(string.Format("~/Default.aspx?orgURL={0}", HttpUtility.UrlEncode(uriParam)));
                        }
                        catch (Exception redirectException)
                        {
                        }                
                    }
                    else if (transferErrorHandlerIfUnhandled)
                    {                        
                        //All other unhandled error types will default to our error handling page where stack traces and error messages are sent to the specific error target.
                        context.Server.Transfer(context.Request.ApplicationPath + "/Error.aspx");
                    }
                    else
                    {
                        // Only reached if both flags are set, which the branches above never do.
                        context.Response.Redirect("~/Default.aspx", true);
                    }
                }
            }
        }

        protected void Session_Start(object sender, EventArgs e)
        {
           
        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            // Runs on every request, but the factory is set up only once. After the first call
            // only the mode and instance name are reassigned.
            ServiceClientsAspNetHelper.Setup();
        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        //HOT: This is for general unhandled 500 level errors mostly.
        protected void Application_Error(object sender, EventArgs e)
        {
            ErrorRedirector(HttpContext.Current);                
          
        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }
    }
}
