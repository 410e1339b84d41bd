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
                return string.Format("{0}://{1}/{2}", request.Url.Scheme, request.Url.Authority, request.ApplicationPath.Split(new Char[] { '/' }, StringSplitOptions.RemoveEmptyEntries)[0]);
            }
            else
                return string.Empty;
        }
    }
}
