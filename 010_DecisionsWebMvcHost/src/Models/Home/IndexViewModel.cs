/*
 * Carries the home page's data: the user's portal setup, the folder tree, the home and current
 * folders, the current folder's view data and page name, and the available actions. It also holds
 * the values XAPSource, InitParams, UseGPUAcceleration and IsSLPage that the page uses.
 */
using Decisions.Web.Mvc.Host.Models;
using Decisions.Web.MVC.Host.Controllers;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Services.Portal;
using System.Collections.Generic;

namespace Decisions.Web.MVC.Host.Models.Home
{
    public class IndexViewModel
    {
        public UserPortalSetupInfo PortalSetup { get; set; }

        public IEnumerable<FolderForTreeViewModel> Folders { get; set; }

        public Folder HomeFolder { get; set; }

        public Folder CurrentFolder { get; set; }

        public FolderViewData CurrentFolderView { get; set; }

        public string CurrentPageName { get; set; }

        public bool UseGPUAcceleration { get; set; }

        public string InitParams { get; set; }

        public string XAPSource { get; set; }

        public ActionsWrapper[] Actions { get; set; }

        public bool IsSLPage { get; set; }
    }
}
