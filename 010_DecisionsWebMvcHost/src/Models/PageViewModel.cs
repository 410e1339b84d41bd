/*
 * Bundles a page's header, owning folder id, page name and folder view data for rendering one
 * folder page.
 */
using TorveNor.ServiceLayer.Services.Folder;

namespace Decisions.Web.Mvc.Host.Models
{
    public class PageViewModel
    {
        public string Header { get; set; }

        public string FolderId { get; set; }

        public string PageName { get; set; }

        public FolderViewData ViewData { get; set; }
    }
}
