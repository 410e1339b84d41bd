using System.Web.Mvc;

namespace Decisions.Web.MVC.Host.Areas.Silverlight
{
    /// <summary>
    /// Area registration for Decisions Silverlight area
    /// </summary>
    public class SilverlightAreaRegistration : AreaRegistration 
    {
        /// <summary>
        /// Silverlight area name
        /// </summary>
        public override string AreaName 
        {
            // Must match the area part of the route and the folder the views are found in.
            get 
            {
                return "Silverlight";
            }
        }

        /// <summary>
        /// Silverlight area registration
        /// </summary>
        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // A bare "Silverlight/" URL goes to SilverlightAreaController.Initialize.
            context.MapRoute(
                "Silverlight_default",
                "Silverlight/{controller}/{action}/{id}",
                new { controller = "SilverlightArea", action = "Initialize", id = UrlParameter.Optional }
            );
        }
    }
}
