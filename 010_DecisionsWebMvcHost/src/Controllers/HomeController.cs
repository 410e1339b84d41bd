/*
 * Builds the portal home page for the signed-in user. Index reads the user's portal setup,
 * resolves the current folder, assembles the folder tree and a per-request map of navigation
 * nodes, and passes them to the view. Mobile requests get either the root folders or the siblings
 * of the current folder, plus a joined string of parent IDs. Desktop requests get the root
 * folders, a recent-folders branch, the expanded chain of parents, two action groups and the page
 * to open. Static helpers build the Silverlight init-parameter string and base URLs from the
 * current HTTP request, and the smaller actions redirect or render single views.
 */
using Decisions.Web.Mvc.Host.Areas.HtmlPage;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using TorveNor;
using Decisions.Web.Exceptions;
using Decisions.Web.MVC.Host.Helpers;
using Decisions.Web.MVC.Host.Models.Home;
using Decisions.Web.Mvc.Host.Helpers;
using Decisions.Web.Mvc.Host.Models;
using Decisions.Web.Security;
using TorveNor.ServiceLayer.Services;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Services.Portal;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.Utilities;
using System.Text;
using System.Web.Configuration;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Actions.Common;

namespace Decisions.Web.MVC.Host.Controllers {
    /// <summary>
    /// The fields below hold per-request tree state: root, items and rootCustomNodesCount are
    /// rebuilt by Index and then read by the view through ViewBag.
    /// </summary>
    public class HomeController : Controller {

        #region build tree

        /// <summary>
        /// Concatenated with Folder.FullPath and no separator, so a FullPath of "Sales/Q1" becomes
        /// "~/Path/Sales/Q1".
        /// </summary>
        public const string FolderNavigationUrlPrefix = "~/Path/";

        /// <summary>
        /// Overwritten from portalSetup.ShowApplicationStore by GetRootFolders. LoadNavigationItems
        /// reads it to drop the app-store folder, and Index copies it to ViewBag.
        /// </summary>
        public bool ShowAppStoreNode = true;

        /// <summary>
        /// Synthetic parent created in Index. Well-known and root nodes record its FolderId as a
        /// virtual parent, but the shown code never adds it to items.
        /// </summary>
        private FolderNavigationItem root;
        /// <summary>
        /// Counts only the app-store and home nodes, because GetRootFolders takes the count before
        /// the root folders are appended.
        /// </summary>
        private int rootCustomNodesCount = 0;

        /// <summary>
        /// Each request has its own controller and so its own map, which Index clears and fills.
        /// Keys are folder IDs and each ID is added only once.
        /// </summary>
        public Dictionary<string, FolderNavigationItem> items = new Dictionary<string, FolderNavigationItem>();
        /// <summary>
        /// Evaluated when the controller is constructed, so it reads HttpContext.Current and needs
        /// a live request at that moment.
        /// </summary>
        private readonly bool isMobileRequest = IsMobileRequest();
        /// <summary>
        /// GetCurrentFolder treats only Path specially. Default and Id both look the folder up by
        /// ID.
        /// </summary>
        public enum FolderNavType {
            Default, Path, Id
        }

        /// <summary>
        /// Every exit except the disabled-portal one fills ViewBag before returning a view. The
        /// mobile branch returns early with fewer ViewBag entries than the desktop branch.
        /// </summary>
        [DecisionsAuthorize]
        public ActionResult Index(FolderNavType nav = FolderNavType.Default, string folder = null, string pageName = null, bool? showTopBar = true, bool? showSideBar = true, bool? runActionsInNewWindow = false, string AssignmentID = null, string FlowID = null) {
            // Returns before any ViewBag value is set or any service is called.
            if (MvcApplication.enableHtmlPortal == false)
                return View("DeveloperAction");

            ViewBag.FlowID = FlowID;
            ViewBag.AssignmentID = AssignmentID;
            ViewBag.ShowHeader = showTopBar;
            ViewBag.ShowLeftPanel = showSideBar;
            ViewBag.RunActionsInNewWindow = runActionsInNewWindow;

            ViewBag.pageNameFromUrl = pageName;
            // Builds the Silverlight init parameters, which can call
            // AccountServiceClient.LoginUser for password-credential users.
            InitializeViewBag();


            // Clearing comes before the tree is rebuilt. GetRootFolders and LoadRecentFolders
            // skip IDs already present.
            items.Clear();
            IndexViewModel model = new IndexViewModel();

            // Root is recreated here. LoadWellKnownFolder and LoadNavigationItems
            // record root.FolderId as a virtual parent, so root must exist before GetRootFolders
            // runs.
            root = new FolderNavigationItem() {
                Label = "Root",
                IsWellKnownNode = true,
            };

            // Cleared first so that "PortalSetup" is the only entry this request puts there.
            Decisions.Web.Mvc.Host.Helpers.Helpers.RulesData.Clear();

            PortalSettingsServiceClient client = new PortalSettingsServiceClient();
            UserPortalSetupInfo portalSetup = client.GetPortalSetupInfo(UserContextHolder.GetCurrentUserContext());

            Decisions.Web.Mvc.Host.Helpers.Helpers.RulesData.Add("PortalSetup", portalSetup);

            // Development options
            if (portalSetup != null) {
                // These settings go onto MvcApplication members rather than the request, so they
                // stay in effect after this request ends.
                MvcApplication.showSpinnerForFlowRuntime = portalSetup.Settings.ShowSpinnerForFlowRuntime;
                MvcApplication.ShowDeveloperLevelErrors = portalSetup.Settings.ShowDeveloperLevelErrors;
            }

            // loads the navigation control
            List<FolderForTreeViewModel> folders = new List<FolderForTreeViewModel>();
            // determines the current folder.  Depending on whether it is specified in the URL, 
            // selected by the user, or should default based on saved preferences or conventions.
            model.CurrentFolder = GetCurrentFolder(portalSetup, folder, nav, folders);

            // CurrentFolderView stays null when no folder was resolved. Every later use of it sits
            // behind a null check on CurrentFolder.
            FolderServiceClient folderManager = ServiceHolder.FolderServiceClient;
            model.CurrentFolderView = model.CurrentFolder == null ? null : folderManager.GetFolderViewData(UserContextHolder.GetCurrentUserContext(), model.CurrentFolder.FolderID, new EntityActionType[1]);


            // Mobile requests never build the recent-folders branch or the action groups.
            if (isMobileRequest == true) {
                bool isLoadLeftTree = true;
                // Applies only to folders nested below the root level that aren't the home folder.
                // In that case the list shown is the current folder and its siblings, not the root
                // tree.
                if (model.CurrentFolder != null && model.CurrentFolder.NestingLevel > 1 && (portalSetup.HomeFolder == null || model.CurrentFolder.FolderID != portalSetup.HomeFolder.FolderID)) {
                    string parentEntityIds = null;
                    // Returns null when the current folder has no parents, or when a parent in the
                    // chain can't be found among the loaded subfolders.
                    folders = GetParentOfCurrentFolder(model.CurrentFolderView, portalSetup, ref parentEntityIds);
                    isLoadLeftTree = false;
                    // set root folders to left menu tree
                    List<FolderForTreeViewModel> rootFolders = new List<FolderForTreeViewModel>();
                    // GetRootFolders already ran once inside GetParentOfCurrentFolder. The
                    // ContainsKey check in GetRootFolders keeps this second pass from adding
                    // duplicate keys to items.
                    GetRootFolders(portalSetup, rootFolders);
                    ViewBag.RootFolders = rootFolders.ToArray();
                    ViewBag.ParentEntityIds = parentEntityIds;
                } else {
                    GetRootFolders(portalSetup, folders);
                }
                model.PortalSetup = portalSetup;
                model.Folders = folders;
                ViewBag.IsRootFolder = isLoadLeftTree;
                // NavigationItems, ShowAppStoreNode, RootCustomNodesCount and model.HomeFolder are
                // left unset on this path.
                return View(model);
            } else {
                ShowAppStoreNode = portalSetup.ShowApplicationStore;

                GetRootFolders(portalSetup, folders);

                // Must follow GetRootFolders. It looks for the "RecentFolder" entry among the root
                // folders just added and sorts by the Index values set there.
                LoadRecentFolders(folders);

                // actions
                if (model.CurrentFolder != null) {
                    List<ActionsWrapper> actions = new List<ActionsWrapper>();
                    CommonActionServiceClient commonAS = ServiceHolder.CommonActionServiceClient;
                    // Two groups result: the global "Core Actions" at order 0, and the folder's
                    // own actions at order 1, labelled by entity name, such as "Sales Actions".
                    ActionHeader[] coreActions = commonAS.GetGlobalActionHeaders(UserContextHolder.GetCurrentUserContext(), new EntityActionType[1]);
                    actions.Add(new ActionsWrapper() { ActionsHeader = coreActions, Header = "Core Actions", Order = 0 });
                    actions.Add(new ActionsWrapper() { ActionsHeader = model.CurrentFolderView.ActionHeaders, Header = String.Format("{0} Actions", model.CurrentFolder.EntityName), Order = 1 });
                    model.Actions = actions.ToArray();

                    if (model.CurrentFolder.NestingLevel > 1 && (portalSetup.HomeFolder == null || model.CurrentFolder != portalSetup.HomeFolder)) {
                        // Loads subfolders along the path from the root down to the current
                        // folder's parent, so the tree opens expanded at the current folder.
                        LoadParentOfCurrentFolder(model.CurrentFolderView, folders);
                    }
                    ViewPageData pageData;
                    // Page names match case-insensitively. An empty or whitespace name yields no
                    // match.
                    if (!string.IsNullOrWhiteSpace(pageName)) {
                        pageData = model.CurrentFolderView.Pages.FirstOrDefault(p => string.Equals(pageName, p.ViewPageName, StringComparison.OrdinalIgnoreCase));
                    } else
                        pageData = null;

                    // Reached only when no page matched the name exactly. The "_SL" suffix check
                    // is case-sensitive. For example, "Dashboard_SL" is stripped to "Dashboard".
                    // If the folder has that page, CurrentPageName keeps the full "Dashboard_SL"
                    // and IsSLPage becomes true; otherwise the folder's default page is used.
                    if (pageName != null && pageData == null && (pageName.Length >= 3 && pageName.Substring(pageName.Length - 3).Equals("_SL") && Convert.ToBoolean(MvcApplication.showSilverlight))) {
                        ViewPageData sLPage = null;
                        if (!string.IsNullOrWhiteSpace(pageName)) {
                            sLPage = model.CurrentFolderView.Pages.FirstOrDefault(p => string.Equals(pageName.Remove(pageName.Length - 3), p.ViewPageName, StringComparison.OrdinalIgnoreCase));
                        }
                        // check if silverlight page is available
                        if (sLPage != null) {
                            model.CurrentPageName = pageName;
                            model.IsSLPage = true;
                        } else {
                            model.CurrentPageName = model.CurrentFolderView.DefaultPageName;
                            model.IsSLPage = false;
                        }
                    } else {
                        // An unknown or missing page name falls back to the folder's
                        // DefaultPageName.
                        model.CurrentPageName = pageData != null ? pageData.ViewPageName : model.CurrentFolderView.DefaultPageName;
                        model.IsSLPage = false;
                    }
                }
            }

            // Only the desktop branch reaches this point.
            model.HomeFolder = portalSetup.HomeFolder;

            model.PortalSetup = portalSetup;
            model.Folders = folders;
            // The view gets the node objects in the map's enumeration order. The Index values set
            // by GetRootFolders carry the display order.
            ViewBag.NavigationItems = items.Select(folderNavigationItem => folderNavigationItem.Value).ToArray();
            ViewBag.ShowAppStoreNode = ShowAppStoreNode;
            ViewBag.RootCustomNodesCount = rootCustomNodesCount;
            return View(model);
        }

        /// <summary>
        /// Fills the SubFolders of the "RecentFolder" entry in the given list, if that entry
        /// exists. The user's recent folders that are already mapped as nodes are copied in with
        /// each node's Index and labels, then sorted by Index and then by label. If there is no
        /// "RecentFolder" entry, the recent-folders service is not called.
        /// </summary>
        private void LoadRecentFolders(List<FolderForTreeViewModel> folders) {
            FolderServiceClient client = ServiceHolder.FolderServiceClient;
            List<FolderForTreeViewModel> favoritesAndRecent = new List<FolderForTreeViewModel>();
            // Dereferences FolderForTree.Folder for each entry, so every entry in the list must
            // have both set.
            IEnumerable<TorveNor.ServiceLayer.Services.Folder.FolderForTree> recentFolderFromQs = folders.Where(f => f.FolderForTree.Folder.FolderID == "RecentFolder").Select(f => f.FolderForTree);
            // Materialises the query once, so Any and later reads don't enumerate it again.
            var recentFolderForTrees = recentFolderFromQs as TorveNor.ServiceLayer.Services.Folder.FolderForTree[] ?? recentFolderFromQs.ToArray();
            if (recentFolderForTrees.Any()) {
                TorveNor.ServiceLayer.Services.Folder.FolderForTree[] recentfolders = client.GetMyRecentFoldersForTree(UserContextHolder.GetCurrentUserContext());

                foreach (TorveNor.ServiceLayer.Services.Folder.FolderForTree item in recentfolders) {
                    // Recent folders that are already nodes (for example a root folder) keep their
                    // existing node, Index and labels.
                    if (!items.ContainsKey(item.Folder.FolderID)) {
                        FolderNavigationItem recentFolder = new FolderNavigationItem(item.Folder);
                        items.Add(item.Folder.FolderID, recentFolder);
                    }
                }

                // Well-known nodes such as the home and app-store folders are excluded, so they
                // never appear under the recent branch.
                List<FolderNavigationItem> orderedNavigationItems = items.Values.Where(item => !item.IsWellKnownNode).OrderBy(item => item.Index).ThenBy(item => item.CustomLabel ?? item.Label).ToList();

                foreach (TorveNor.ServiceLayer.Services.Folder.FolderForTree folder in recentfolders) {
                    foreach (FolderNavigationItem folderNavigationItem in orderedNavigationItems) {
                        if (folderNavigationItem.FolderId != folder.Folder.FolderID) continue;
                        favoritesAndRecent.Add(new FolderForTreeViewModel() {
                            FolderForTree = folder,
                            Path = String.Format("{0}{1}", FolderNavigationUrlPrefix, folder.Folder.FullPath),
                            Index = folderNavigationItem.Index,
                            CustomLabel = folderNavigationItem.CustomLabel,
                            Label = folderNavigationItem.Label
                        });
                    }
                }
            }
            // Find can't return null here, because a non-empty result requires the "RecentFolder"
            // entry found above.
            if (favoritesAndRecent.Count > 0)
                folders.Find(f => f.FolderForTree.Folder.FolderID == "RecentFolder").SubFolders = favoritesAndRecent.OrderBy(i => i.Index).ThenBy(item => item.CustomLabel ?? item.Label).ToList();
        }

        /// <summary>
        /// Appends the home folder entry and the portal's root folders to the given list. It also
        /// builds nodes for the app-store, home and root folders, numbers them, and adds any that
        /// are new to items. It overwrites ShowAppStoreNode and rootCustomNodesCount on every call.
        /// </summary>
        private void GetRootFolders(UserPortalSetupInfo portalSetup, List<FolderForTreeViewModel> folders) {
            // The flag must be set before LoadNavigationItems reads it to decide whether to
            // hide the app-store folder.
            ShowAppStoreNode = portalSetup.ShowApplicationStore;
            var applicationNodes = new List<FolderNavigationItem>();
            // The app-store node needs both the store itself and its placement in the root to be
            // enabled.
            if (portalSetup.ShowApplicationStore && portalSetup.ShowApplicationStoreInRoot) {
                FolderNavigationItem item = LoadWellKnownFolder(root, () => portalSetup.ApplicationStoreFolder);
                item.HasChildren = portalSetup.ApplicationStoreFolderHasChildren;
                applicationNodes.Add(item);
            }
            if (portalSetup.Settings.ShowHomeFolder && portalSetup.HomeFolder != null) {
                FolderNavigationItem item = LoadWellKnownFolder(root, () => portalSetup.HomeFolder);
                // CustomLabel takes precedence over Label when nodes are sorted in
                // LoadRecentFolders.
                item.CustomLabel = "My Home";
                item.HasChildren = portalSetup.HomeFolderHasChildren;
                applicationNodes.Add(item);

                // This tree entry carries only the folder ID, the display name and the child flag.
                // No Path is set, unlike the root-folder entries.
                FolderForTreeViewModel homeFolderModel = new FolderForTreeViewModel {
                    FolderForTree = new TorveNor.ServiceLayer.Services.Folder.FolderForTree {
                        Folder = new Folder() {
                            FolderID = portalSetup.HomeFolder.FolderID,
                            EntityName = "My Home",
                            HasSubFolders = portalSetup.HomeFolderHasChildren
                        },
                        HasSubFolders = portalSetup.HomeFolderHasChildren
                    }
                };

                if (portalSetup.Settings.ShowHomeFolder && portalSetup.HomeFolder != null) {
                    folders.Add(homeFolderModel);
                }
            }
            // Taken before root folders are added, so with both the app store and home shown this
            // is 2, whatever the number of root folders.
            rootCustomNodesCount = applicationNodes.Count;
            // RootFolders is enumerated here only when the list is present.
            if (portalSetup.RootFolders != null)
            folders.AddRange(portalSetup.RootFolders.Select(f => new FolderForTreeViewModel {
                FolderForTree = f,
                Path = String.Format("{0}{1}", FolderNavigationUrlPrefix, f.Folder.FullPath),
                Label = f.Folder.EntityName,
                CustomLabel = f.Folder.EntityName
            }));

            // Passing false records root as a virtual parent only for nodes whose ParentId differs
            // from root.EntityId.
            if (portalSetup.RootFolders != null) applicationNodes.AddRange(LoadNavigationItems(portalSetup.RootFolders, root, false));

            //set node indexes
            for (int i = 0; i < applicationNodes.Count; i++) {
                // Index follows insertion order: the app store first, then home, then root folders
                // in service order. With both well-known nodes and three root folders, the indexes
                // run from 0 to 4. The index is set even on nodes already present in items.
                applicationNodes[i].Index = i;
                if (!items.ContainsKey(applicationNodes[i].FolderId)) {
                    items.Add(applicationNodes[i].FolderId, applicationNodes[i]);
                }
            }
        }

        /// <summary>
        /// Fetches the folder view and builds the same two action groups as Index.
        /// model.CurrentFolder must be non-null.
        /// </summary>
        private void LoadActionsInIndexViewModel(IndexViewModel model) {
            FolderServiceClient client = ServiceHolder.FolderServiceClient;
            List<ActionsWrapper> actions = new List<ActionsWrapper>();
            model.CurrentFolderView = client.GetFolderViewData(UserContextHolder.GetCurrentUserContext(), model.CurrentFolder.FolderID, new EntityActionType[1]);
            CommonActionServiceClient commonAS = ServiceHolder.CommonActionServiceClient;
            ActionHeader[] coreActions = commonAS.GetGlobalActionHeaders(UserContextHolder.GetCurrentUserContext(), new EntityActionType[1]);
            actions.Add(new ActionsWrapper() { ActionsHeader = coreActions, Header = "Core Actions", Order = 0 });
            actions.Add(new ActionsWrapper() { ActionsHeader = model.CurrentFolderView.ActionHeaders, Header = String.Format("{0} Actions", model.CurrentFolder.EntityName), Order = 1 });
            model.Actions = actions.ToArray();
        }

        /// <summary>
        /// Walks the current folder's parent chain from the root down. At each step it loads that
        /// parent's subfolders, sorted by EntityName, into the caller's tree in place. The walk
        /// stops when the chain ends or a parent isn't found among the loaded children.
        /// </summary>
        private void LoadParentOfCurrentFolder(FolderViewData currentFolderView, List<FolderForTreeViewModel> folders) {
            FolderServiceClient client = ServiceHolder.FolderServiceClient;
            // A Stack built from a sequence pops its last element first. So Parents must list the
            // nearest parent first and the root-level parent last, because the first pop is
            // matched against the root entries.
            Stack<ParentFolderData> parents = new Stack<ParentFolderData>(currentFolderView.Parents);
            if (parents.Count > 0) {
                ParentFolderData parent = parents.Pop();
                if (parent != null) {
                    // The root-level match compares IDs exactly. Deeper levels compare them
                    // case-insensitively.
                    FolderForTreeViewModel parentFolderModel = folders.FirstOrDefault(fv => fv != null && fv.FolderForTree != null && fv.FolderForTree.Folder != null &&
                                                                              fv.FolderForTree.Folder.FolderID == parent.FolderId);
                    while (parentFolderModel != null) {
                        TorveNor.ServiceLayer.Services.Folder.FolderForTree[] subFolders = client.GetSubFoldersForTree(UserContextHolder.GetCurrentUserContext(), parentFolderModel.FolderForTree.Folder.FolderID);
                        // Child entries get only FolderForTree and Path. No labels or Index are
                        // set on them.
                        parentFolderModel.SubFolders = subFolders.OrderBy(f => f.Folder.EntityName).Select(f => new FolderForTreeViewModel {
                            FolderForTree = f,
                            Path = String.Format("{0}{1}", FolderNavigationUrlPrefix, f.Folder.FullPath)
                        }
                            ).ToArray();
                        if (parents.Count > 0) {
                            parent = parents.Pop();
                            parentFolderModel = parentFolderModel.SubFolders.FirstOrDefault(s => String.Equals(s.FolderForTree.Folder.FolderID, parent.FolderId, StringComparison.OrdinalIgnoreCase));
                        } else {
                            // After the last parent its children are loaded, so the current
                            // folder's own level is filled in.
                            break;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Follows the same parent walk as LoadParentOfCurrentFolder, but over a fresh root list of
        /// its own. It returns the children of the nearest parent, which are the current folder and
        /// its siblings. It also outputs the EntityFolderIDs along the path, joined by "|~|".
        /// </summary>
        private List<FolderForTreeViewModel> GetParentOfCurrentFolder(FolderViewData currentFolderView, UserPortalSetupInfo portalSetup, ref string parentEntityIds) {
            List<FolderForTreeViewModel> currentItems = null;
            List<FolderForTreeViewModel> rootFolders = new List<FolderForTreeViewModel>();
            // Runs GetRootFolders, which also updates items, ShowAppStoreNode and
            // rootCustomNodesCount.
            GetRootFolders(portalSetup, rootFolders);
            FolderServiceClient client = ServiceHolder.FolderServiceClient;
            Stack<ParentFolderData> parents = new Stack<ParentFolderData>(currentFolderView.Parents);
            if (parents.Count > 0) {
                ParentFolderData parent = parents.Pop();
                StringBuilder builder = new StringBuilder();
                FolderForTreeViewModel parentFolderModel = rootFolders.FirstOrDefault(fv => fv != null && fv.FolderForTree != null && fv.FolderForTree.Folder != null &&
                                                                              fv.FolderForTree.Folder.FolderID == parent.FolderId);
                while (parentFolderModel != null) {
                    // Take parents P1 (root level) and then P2, with entity IDs "e1" and "e2". The
                    // builder gets "e1", then "|~|", then "e2", giving "e1|~|e2". A parent without
                    // an EntityFolderID adds neither an ID nor a separator.
                    if (!string.IsNullOrEmpty(parentFolderModel.FolderForTree.Folder.EntityFolderID)) {
                        builder.Append(parentFolderModel.FolderForTree.Folder.EntityFolderID);
                    }
                    TorveNor.ServiceLayer.Services.Folder.FolderForTree[] subFolders = client.GetSubFoldersForTree(UserContextHolder.GetCurrentUserContext(), parentFolderModel.FolderForTree.Folder.FolderID);
                    parentFolderModel.SubFolders = subFolders.OrderBy(f => f.Folder.EntityName).Select(f => new FolderForTreeViewModel {
                        FolderForTree = f,
                        Path = String.Format("{0}{1}", FolderNavigationUrlPrefix, f.Folder.FullPath)
                    }
                        ).ToArray();
                    if (parents.Count <= 0) {
                        // Only reached when the whole chain was followed. A break in the chain
                        // leaves the result null.
                        currentItems = parentFolderModel.SubFolders.ToList();
                        break;
                    } else {
                        if (!string.IsNullOrEmpty(parentFolderModel.FolderForTree.Folder.EntityFolderID)) {
                            builder.Append("|~|");
                        }
                        parent = parents.Pop();
                        parentFolderModel = parentFolderModel.SubFolders.FirstOrDefault(s => string.Equals(s.FolderForTree.Folder.FolderID, parent.FolderId, StringComparison.OrdinalIgnoreCase));
                    }
                }
                parentEntityIds = builder.ToString();
            }
            return currentItems;
        }

        /// <summary>
        /// Returns the first folder it finds in this order. First comes the folder named in the
        /// URL, by path when nav is Path and by ID otherwise. Then the portal's DefaultFolderID,
        /// then the home folder object as given. Last is the first entry in folders whose name is
        /// neither "Favorites" nor "Recent". If all of these fail, it returns null.
        /// </summary>
        Folder GetCurrentFolder(UserPortalSetupInfo portalSetup, string folder, FolderNavType nav, List<FolderForTreeViewModel> folders) {

            FolderServiceClient client = ServiceHolder.FolderServiceClient;

            Folder currentFolder = null;

            // First try to look up by id or path if provided
            if (!String.IsNullOrWhiteSpace(folder)) {
                if (nav == FolderNavType.Path) {
                    currentFolder = client.GetFolderByPath(UserContextHolder.GetCurrentUserContext(), folder);
                } else  // assume folder id
                    currentFolder = client.GetByID(UserContextHolder.GetCurrentUserContext(), folder);
            }
            // next try to set default folder
            else if (!String.IsNullOrWhiteSpace(portalSetup.DefaultFolderID)) {
                currentFolder = client.GetByID(UserContextHolder.GetCurrentUserContext(), portalSetup.DefaultFolderID);
            } else {
                // then try home folder
                if (portalSetup.HomeFolder != null) {
                    currentFolder = portalSetup.HomeFolder;
                } else {
                    // finally just default to the first user folder
                    FolderForTreeViewModel defaultFolderForTree = folders.FirstOrDefault(f => !(new[] { "Favorites", "Recent" }).Contains(f.FolderForTree.Folder.EntityName));
                    if (defaultFolderForTree != null) {
                        currentFolder = client.GetByID(UserContextHolder.GetCurrentUserContext(), defaultFolderForTree.FolderForTree.Folder.FolderID);
                    }
                }
            }
            return currentFolder;
        }

        /// <summary>
        /// Index reads AssignmentID from the query and places it in ViewBag. Index carries
        /// DecisionsAuthorize, so the redirect target still checks authorisation. A null ID returns
        /// a null result, which MVC renders as empty.
        /// </summary>
        public ActionResult RunAssignment(string AssignmentId) {
            if (AssignmentId != null) {
                return RedirectToAction("Index", new { AssignmentID = AssignmentId });
            }
            return null;
        }

        [DecisionsAuthorize]
        public ActionResult RunFlow(string FlowId) {
            // The flow ID goes to the RunFlow view through ViewBag.EntityID. A null ID yields an
            // empty result.
            if (FlowId != null) {
                ViewBag.EntityID = FlowId;
                return View("RunFlow");
            }
            return null;
        }

        public ActionResult DeveloperActionIsNotEnabled() {
            return View("DeveloperAction");
        }

        void InitializeViewBag() {
            ViewBag.UseGPUAcceleration = true;
            // The init parameters are flattened to one "key=value,key=value" string for the
            // Silverlight host.
            ViewBag.InitParams = BuildStringParams(BuildInitParams(base.HttpContext));
            ViewBag.XAPSource = String.Format("{0}{1}", GetWelnotecHost(), "/SL/SilverBin/welnotec.xap");
            ViewBag.IsMobileRequest = isMobileRequest;
        }

        /// <summary>
        /// Joins the pairs with commas and no trailing separator, in dictionary enumeration order.
        /// For example, {aspNetSessionId: "s1", isHosted: "true"} gives
        /// "aspNetSessionId=s1,isHosted=true". An empty dictionary gives an empty string.
        /// </summary>
        internal static string BuildStringParams(Dictionary<string, string> initParams) {
            StringBuilder builder = new StringBuilder();
            foreach (KeyValuePair<string, string> kvp in initParams) {
                if (builder.Length > 0)
                    builder.Append(",");
                builder.AppendFormat("{0}={1}", kvp.Key, kvp.Value);
            }
            return builder.ToString();
        }

        public static bool IsMobileRequest() {
            // A null user agent always counts as not mobile. Otherwise the request counts as
            // mobile when browser capabilities say so, or when the agent contains "iPad" or
            // "Mobile", in any case.
            return System.Web.HttpContext.Current.Request.UserAgent != null && ((System.Web.HttpContext.Current.Request.Browser.IsMobileDevice) || (System.Web.HttpContext.Current.Request.UserAgent.IndexOf("iPad", StringComparison.OrdinalIgnoreCase) >= 0) || System.Web.HttpContext.Current.Request.UserAgent.IndexOf("Mobile", StringComparison.OrdinalIgnoreCase) >= 0);
        }

        // Any params to send to the Silverlight client
        // through url parameters to the xap must be added here 
        public static Dictionary<string, string> BuildInitParams(HttpContextBase httpContext) {
            // With no context or no session this returns an empty dictionary, so the Silverlight
            // string is empty too.
            Dictionary<string, string> initParams = new Dictionary<string, string>();

            if (httpContext == null || httpContext.Session == null)
                return initParams;

            // The casts require the request's user to be a DecisionsPrincipal whose identity is a
            // DecisionsIdentity. Anything else throws InvalidCastException.
            DecisionsIdentity id = (DecisionsIdentity)((DecisionsPrincipal)httpContext.User).Identity;

            initParams["aspNetSessionId"] = httpContext.Session.SessionID;

            // context string
            AccountServiceClient accountManger = new AccountServiceClient();
            SessionUserContext sessionUserContext = null;
            // Password credentials are exchanged for a session context through LoginUser, while a
            // session context is used as is. For any other context type, or a null login result,
            // the "context" key is left out.
            if (id.UserContext is PasswordCredentialsUserContext)
            {
                sessionUserContext = accountManger.LoginUser(id.UserContext);
            }
            else if (id.UserContext is SessionUserContext)
            {
                sessionUserContext = (SessionUserContext)id.UserContext;
            }

            if (sessionUserContext != null)
                initParams["context"] = sessionUserContext.SessionValue;
            
            string fetcher = String.Empty;
            HttpRequest request = System.Web.HttpContext.Current.Request;
            if (request.ApplicationPath != null)
                fetcher = String.Format("{0}{1}", TorveNor.ServiceClientFactory.BaseUrl.Replace("localhost", request.Url.Authority), "ServiceFetcher");

            if (String.IsNullOrEmpty(fetcher))
                initParams["fetcher"] = String.Format("{0}{1}", TorveNor.ServiceClientFactory.BaseUrl, "ServiceFetcher");
            else initParams["fetcher"] = fetcher; 

            initParams["themeHandler"] = String.Format("{0}{1}", GetWelnotecHost(), "/SL/themehandler.ashx");

            // Missing settings default to the text "false", or an empty string for the interval.
            // Values are passed through as strings.
            initParams["profiler"] = WebConfigurationManager.AppSettings["EnableClientsProfiler"] ?? "false";
            initParams["profilerInterval"] = WebConfigurationManager.AppSettings["ProfilerIntervalInSeconds"] ?? "";

            initParams["LogFatal"] = WebConfigurationManager.AppSettings["LogFatal"] ?? "false";
            initParams["LogError"] = WebConfigurationManager.AppSettings["LogError"] ?? "false";
            initParams["LogWarn"] = WebConfigurationManager.AppSettings["LogWarn"] ?? "false";
            initParams["LogInfo"] = WebConfigurationManager.AppSettings["LogInfo"] ?? "false";
            initParams["LogDebug"] = WebConfigurationManager.AppSettings["LogDebug"] ?? "false";
            initParams["isHosted"] = "true";
            return initParams;
        }

        /// <summary>
        /// Same result as GetPortalBaseURLForWelnoTecObject. It is used for the XAP and
        /// theme-handler URLs.
        /// </summary>
        public static string GetWelnotecHost() {
            return GetPortalBaseURLForWelnoTecObject();
        }

        public static string GetPortalBaseURLForWelnoTecObject() {
            HttpRequest request = System.Web.HttpContext.Current.Request;

            if (request.ApplicationPath != null) {
                return String.Format("{0}://{1}/{2}", request.Url.Scheme, request.Url.Authority, request.ApplicationPath.Split('/')[1]);
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns one node per folder with a non-null Folder, skipping the app-store folder when
        /// ShowAppStoreNode is false. Existing nodes are reused from the items field. New nodes are
        /// created but not added to it; the local list shadows the field, and GetRootFolders does
        /// the adding.
        /// </summary>
        private IEnumerable<FolderNavigationItem> LoadNavigationItems(IEnumerable<TorveNor.ServiceLayer.Services.Folder.FolderForTree> foldersForTree, FolderNavigationItem parent, bool isVirtualParent) {
            List<FolderNavigationItem> items = new List<FolderNavigationItem>();
            var validFoldersForTree = foldersForTree.Where(fft => fft.Folder != null);
            foreach (TorveNor.ServiceLayer.Services.Folder.FolderForTree treeItem in validFoldersForTree) {
                if (treeItem.Folder == null)
                    continue;
                //skip the app store folder when app store nodes are hidden
                if (treeItem.Folder.FolderID == "APP STORE FOLDER" && !ShowAppStoreNode)
                    continue;

                FolderNavigationItem item = GetNavigationItemById(treeItem.Folder.FolderID);
                if (item == null) {
                    item = new FolderNavigationItem(treeItem);
                }
                // A virtual parent is recorded when the caller says so, or when the node's real
                // ParentId differs from the parent's EntityId. Nodes with a null VirtualParents
                // list are skipped, and each parent ID is stored once.
                if ((item != null && isVirtualParent) || (item.ParentId != parent.EntityId && !isVirtualParent)) {
                    if (item.VirtualParents != null) {
                        if (!item.VirtualParents.Contains(parent.FolderId))
                            item.VirtualParents.Add(parent.FolderId);
                    }
                }
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Returns null for a null ID or an ID that isn't mapped, without throwing.
        /// </summary>
        public FolderNavigationItem GetNavigationItemById(String folderId) {
            FolderNavigationItem item = null;
            if (folderId != null) {
                if (items.ContainsKey(folderId))
                    item = items[folderId];
            }
            return item;
        }

        /// <summary>
        /// Calls loadFunction once and returns null when it yields no folder. The returned node,
        /// new or reused, is marked well-known and tree-only, and gets the parent's FolderId
        /// appended to VirtualParents. The caller is responsible for adding it to items.
        /// </summary>
        private FolderNavigationItem LoadWellKnownFolder(FolderNavigationItem parent, Func<Folder> loadFunction) {
            Folder folder = loadFunction();
            if (folder == null)
                return null;

            FolderNavigationItem item = GetNavigationItemById(folder.FolderID);

            if (item == null) {
                item = new FolderNavigationItem(folder);
            }

            item.ShowInTree = true;
            item.ShowInMenus = false;
            item.IsWellKnownNode = true;
            item.VirtualParents.Add(parent.FolderId);

            return item;
        }

        #endregion


        /// <summary>
        /// Loads the folder view with page actions to fill the start-up assignment popup.
        /// </summary>
        public ActionResult AssignmentAtStatUpPopup(string pageName, string folderId) {
            FolderServiceClient client = new FolderServiceClient();
            FolderViewData folder = client.GetFolderViewData(UserContextHolder.GetCurrentUserContext(), folderId, new[] { EntityActionType.Page });
            DataPair[] folderData = folder.FolderData ?? new DataPair[0];
            DataPair emailData = new DataPair();
            if (folder != null) {
                if (folder.FolderData != null)
                    emailData = folder.FolderData.FirstOrDefault(p => string.Equals(p.Name, "EmailAddress")) ?? emailData;
            }
            ViewBag.EmailAddress = emailData.OutputValue;
            // Page names are compared exactly, by case and invariant culture, and only Silverlight
            // pages are considered. When no page matches, the registration ID is left null.
            SilverlightPortalPage pageFromFunction = (folder.Pages ?? new ViewPageData[0]).Where(p => p is SilverlightPortalPage && 0 == string.Compare(p.ViewPageName, pageName, System.StringComparison.InvariantCulture)).Cast<SilverlightPortalPage>().FirstOrDefault();
            ViewBag.PageName = pageName;
            ViewBag.FolderID = folderId;
            // The registration ID is the matched Silverlight page's ConfigurationStorageID.
            ViewBag.RegistrationID = pageFromFunction == null ? null : pageFromFunction.ConfigurationStorageID;
            return PartialView("_StartUpAssignment");
        }

    }
}
