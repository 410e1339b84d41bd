/*
 * Registers the HtmlPage MVC area and maps HtmlPage/{controller}/{action}/{id} URLs, with Index as
 * the default action and id optional. Routes are tried in the order they are mapped.
 */
using System.Web.Mvc;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage
{
	public class HtmlPageAreaRegistration : AreaRegistration 
	{
		public override string AreaName 
		{
			get { return "HtmlPage"; }
		}

	    public override void RegisterArea(AreaRegistrationContext context)
	    {
            context.MapRoute("Page Controller Route", "HtmlPage/{controller}/{action}/{id}", new { controller = "PageController", action = "Index", id = UrlParameter.Optional });
            context.MapRoute("Form Controller Route", "HtmlPage/{controller}/{action}/{id}", new { controller = "FormController", action = "Index", id = UrlParameter.Optional });
	    }
	}
}
