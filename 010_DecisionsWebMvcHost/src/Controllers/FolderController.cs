namespace Decisions.Web.Mvc.Host.Controllers
{
    using System.Web.Mvc;

    /// <summary>
    /// A controller that displays the folder
    /// </summary>
    [Authorize]
    public class FolderController : Controller
    {
        /// <summary>
        /// Displays a folder
        /// </summary>
        /// <param name="id">the id to the folder to display</param>
        /// <param name="pageName">the name of the page</param>
        /// <param name="navigationBehaviour">the navigation behaviour</param>
        /// <returns>an action result</returns>
        public ActionResult Index(string id, string pageName, string navigationBehaviour = "Default")
        {
            // Values pass to the "Folder" partial only through ViewBag, so these key names must
            // match what that view reads.
            this.ViewBag.NavigationBehaviour = navigationBehaviour;
            this.ViewBag.CurrentFolderId = id;
            this.ViewBag.PageName = pageName;
            // Returns a partial, so the response carries no layout and is meant to be embedded in
            // a hosting page.
            return this.PartialView("Folder");
        }
    }
}
