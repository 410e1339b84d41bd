using System.Web;
using System.Web.Mvc;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage
{
    /// <summary>
    ///     Contains Controller specific extension methods.
    /// </summary>
    public static class ControllerExtentions
    {
        /// <summary>
        ///     Returns the ActionResult for the View if ModelState is not valid otherwise null is returned.
        /// </summary>
        public static ActionResult GetAjaxModelValidationResult(this ControllerBase controller, string title = null)
        {
            // Returns null when the model is valid, so callers go on with their own result only on
            // null.
            if (!controller.ViewData.ModelState.IsValid)
            {
                // Mark response as unsuccessful
                var response = controller.ControllerContext.HttpContext.Response;
                // Without this IIS may swap the 400 reply for its own error page, and the partial
                // view would not reach the client.
                response.TrySkipIisCustomErrors = true;
                // 400 - Bad Request will result in the error callback being executed.
                response.StatusCode = 400;
                response.StatusDescription = "Model Error";

                // Prepare partial view
                controller.ViewData.Model = controller.ViewData.ModelState;
                // Add throws if "Title" is already in ViewData, so this must run at most once per
                // request.
                controller.ViewData.Add("Title", title);
                return new PartialViewResult
                {
                    ViewName = "_AjaxModelErrors",
                    ViewData = controller.ViewData,
                    TempData = controller.TempData
                };
            }
            return null;
        }
    }
}
