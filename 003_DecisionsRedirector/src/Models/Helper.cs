/*
 * Builds the application's base address from the request's scheme, authority and first application
 * path segment.
 */
using System;
using System.Web;

namespace Decisions.Redirector.Models
{
    public class Helper
    {   
        public static string GetBaseUri()
        {
            HttpRequest request = HttpContext.Current.Request;
            if (request.ApplicationPath != null)
            {
                return string.Format("{0}://{1}/{2}", request.Url.Scheme, request.Url.Authority, request.ApplicationPath.Trim('/').Split(new Char[] { '/' })[0]).TrimEnd('/');
            }
            else
                return string.Empty;
        }
    }
}
