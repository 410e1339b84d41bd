using System.Linq;
using System.Web;
using System.Web.Routing;

namespace Decisions.Redirector.Models
{
    public class RouteHandler : IHttpHandler
    {
        public void ProcessRequest(System.Web.HttpContext context)
        {            
            // Handles requests from ~/RunService/Test/Folder/GetTime -- All Services return a 404 because they don't exist.
            //so we take them and use them for redirection.

            Global g = new Global();
            // Both routed service calls and real errors use the same redirect decision. A routed
            // call with no pending error is redirected to Default.aspx with its path as orgURL.
            g.ErrorRedirector(context);            
        }

        bool _isReusable = false;
        /// <summary>
        /// This is false, so ASP.NET does not pool handler instances.
        /// </summary>
        public bool IsReusable
        {
            get { return _isReusable; }
            private set { _isReusable = value; }
        }
    }
}
