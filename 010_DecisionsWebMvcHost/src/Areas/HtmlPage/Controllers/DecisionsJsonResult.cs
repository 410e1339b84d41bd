using System;
using System.Web.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    /// <summary>
    /// A JSON result written with Json.NET (ISO dates, no length limit) instead of the
    /// JavaScriptSerializer; GET requests are refused unless allowed, as for JsonResult.
    /// </summary>
    public class DecisionsJsonResult : JsonResult
    {
        public override void ExecuteResult(ControllerContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");
            if (JsonRequestBehavior == JsonRequestBehavior.DenyGet && string.Equals(context.HttpContext.Request.HttpMethod, "GET", StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("This request has been blocked because sensitive information could be disclosed to third party web sites when this is used in a GET request. To allow GET requests, set JsonRequestBehavior to AllowGet.");
            var response = context.HttpContext.Response;
            response.ContentType = string.IsNullOrEmpty(ContentType) ? "application/json" : ContentType;
            if (ContentEncoding != null)
                response.ContentEncoding = ContentEncoding;
            if (Data != null)
                response.Write(JsonConvert.SerializeObject(Data, new IsoDateTimeConverter()));
        }
    }
}
