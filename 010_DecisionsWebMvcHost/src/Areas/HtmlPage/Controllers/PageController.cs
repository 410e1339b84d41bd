/*
 * Serves an MVC HTML page for a folder's portal page, and JSON lists of folder pages and actions
 * for mobile clients. Index loads the folder view data through the folder service and picks a
 * portal page. It then deserializes that page's stored configuration into a
 * SilverlightPageViewModel and checks whether its form components have views before rendering the
 * partial view. The mobile JSON methods filter action headers through FilterActionsMobile and
 * pages through FilteredPages. FilteredPages deserializes each page into one shared view model and
 * uses the recursive HasView to find the pages that contain a component with a view. HasView
 * answers that question and, when given a list, also collects the pages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Windows;
using System.Windows.Controls;
using Decisions.Silverlight.UI.Forms;
using TorveNor.ComponentData.ExceptionHandling;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow;
using TorveNor.Design.Report.Matrix;
using TorveNor.Design.Report.Service.Comunication;
using TorveNor.Design.UserControls.Document.Core.Inline;
using TorveNor.Design.UserControls.Document.Core.Widget;
using TorveNor.Design.UserControls.Document.Core.Widget.Collection;
using TorveNor.Design.UserControls.Document.Core.Widget.Image;
using TorveNor.Design.UserControls.Document.Core.Widget.Paragraph;
using TorveNor.Design.UserControls.Document.Core.Widget.Ruler;
using TorveNor.Design.UserControls.Document.Core.Widget.Table;
using TorveNor.Design.UserControls.Paging;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.Utilities;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using QuickGraph.Algorithms;
using Welnotec.Designers.Forms.Containers;
using Welnotec.Designers.Forms.Controls;
using Welnotec.Designers.Forms.Core.ControlAreas.Screen;
using Welnotec.Designers.Forms.Core.Menus;
using Welnotec.Designers.Forms.Extensions;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities;
using Decisions.Web.Mvc.Host.DataTransformation.Persisted.ComponentData;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models.Customs;
using Decisions.Web.Mvc.Host.Properties;
using Decisions.Web.Security;
using TorveNor;
using TorveNor.Data.ORMapper;
using TorveNor.Design.Properties;
using TorveNor.Design.UserControls.Paging.Buttons;
using System.Windows.Documents;
using TorveNor.Utilities.Caching;
using Microsoft.Practices.Unity;
using Welnotec.Designers.Forms.Controls.Main;
using Welnotec.Designers.Forms.Controls.Main.Navigation;
using Welnotec.Designers.Forms.Controls.TreeList;
using Welnotec.Designers.Forms.Core;
using Welnotec.SLUI.Controls.MasterDetail;
using TorveNor.ServiceLayer.Services.Constants;


namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
	public partial class PageController : Controller
	{
		/// <summary>
		/// Returns 404 when folderId is blank or the folder yields no data, and 500 when loading
		/// throws. Otherwise it returns the "HtmlPageView" partial.
		/// </summary>
		public ActionResult Index(string folderId, string defaultPageName, bool isSLPage, string navigationBehavior = "Default", bool isDrillView = false)
		{
            AbstractUserContext userContext = ((DecisionsIdentity)User.Identity).UserContext;
            FolderViewData fvd = null;
			
            // A blank folderId skips the service call and leaves fvd null, so the next check
            // answers 404.
            if (!string.IsNullOrWhiteSpace(folderId))
            {
			    try
			    {
                    fvd = ServiceHolder.FolderServiceClient.GetFolderViewData(userContext, folderId, EntityActionType.FormInstance);
				}
			    catch (Exception e)
			    {
			        // A failure while loading the folder returns an error status
			        // instead of a view.
			        return new HttpStatusCodeResult(500, "Folder could not be loaded.");
			    }
            }

            if (fvd == null)
			{
				return HttpNotFound("Folder not found.");
			}

			if (fvd.ActionHeaders != null)
				fvd.ActionHeaders = DoActionFiltering(fvd.ActionHeaders);

			var vm = new SilverlightPageViewModel()
			{
				FolderId = folderId,
				PageName = defaultPageName,
				IsSLPage = isSLPage,
				ViewData = fvd,
				NavigationBehaviour = navigationBehavior
			};

		    // An empty or whitespace page name falls back to the folder's default page name.
		    var pageName = string.IsNullOrWhiteSpace(defaultPageName) ? fvd.DefaultPageName : defaultPageName;

		    SilverlightPortalPage page = null;
			if (fvd.Pages != null && fvd.Pages.Length > 0)
			{
				var items = fvd.Pages.OfType<SilverlightPortalPage>();
				// The page whose ViewPageName matches wins; otherwise the one with the lowest
				// Order is used. For pages A (Order 2) and B (Order 1) and a requested name C, B
				// is chosen.
				page = items.FirstOrDefault(p => p.ViewPageName == pageName) ?? items.OrderBy(p => p.Order).FirstOrDefault(); 
            }

			if (page == null)
			{
				return HttpNotFound("ViewPageData not found.");
			}

			//Deserialize ConfigurationStorage received directly from the folder and use as the loaded view.
			byte[] data = ServiceHolder.ConfigurationStorageServiceClient.GetAnyConfigurationData(userContext, page.ConfigurationStorageID);
            // Deserialization fills the view model in place, which sets the Root used by the
            // checks below.
            ObjectGraphSerializer.Deserialize(data, vm);
			// Starts as true; only the desktop branch can clear it.
			vm.HasAllViews = true;
			bool displayEmptyView = true;

			ViewBag.IsMobileRequest = isMobileRequest;

			if (vm.Root != null)
			{
				// Mobile requests look only one level below the root. When nothing there has a
				// view, they try the folder's other pages in order.
				if (isMobileRequest)
				{
					foreach (var child in vm.Root.GetChildrenOneLevel<IFormComponent>())
					{
						if (HasView(child))
						{
							displayEmptyView = false;
							break;
						}
					}

					//Selecting the first page with any view
					if (displayEmptyView && string.IsNullOrEmpty(defaultPageName))
					{
						if (vm.ViewData.Pages != null && vm.ViewData.Pages.Length > 0)
						{
							List<SilverlightPortalPage> pageList = vm.ViewData.Pages.OfType<SilverlightPortalPage>().ToList();
							// The page already checked is removed so it is not loaded a second
							// time.
							pageList.Remove(page);
							var found = false;
							foreach (SilverlightPortalPage portalPage in pageList)
							{
								var other = ServiceHolder.ConfigurationStorageServiceClient.GetConfigurationData(userContext, portalPage.ConfigurationStorageID);
								// Each candidate page is deserialized into the same vm, replacing
								// the previous Root. PageName is switched only when a page with a
								// view is found.
								ObjectGraphSerializer.Deserialize(other, vm);
								if (vm.Root != null)
								{
									foreach (var child in vm.Root.GetChildrenOneLevel<IFormComponent>())
									{
										if (HasView(child))
										{
											vm.PageName = portalPage.ViewPageName;
											displayEmptyView = false;
											found = true;
											break;
										}
                                    }

                                    // found carries the inner break out of the page loop, so the
                                    // first qualifying page wins.
                                    if (found)
										break;
								}
							}
						}
					}
					// Stays true when no page, including the requested one, had a child with a
					// view.
					ViewBag.NoViewAvailable = displayEmptyView;
				}
				else
				{
					// Desktop checks the root itself and every descendant. One component without a
					// view marks the page as not having all views.
					foreach (var child in vm.Root.GetChildrenAndSelf<IFormComponent>())
					{
						if (!IsViewAvailable(child, false))
                        {
							vm.HasAllViews = false;
                            break;
						}
					}
				}
			}
			ViewBag.IsDrillView = isDrillView;

    		return PartialView("HtmlPageView", vm);
        }

        public JsonResult GetFilteredGlobalActionsForMobile()
		{
		    var actions = ServiceHolder.CommonActionServiceClient.GetGlobalActionHeaders(UserContextHolder.GetCurrentUserContext(), EntityActionType.FormInstance); 
			// Returns null if the service returned null.
			actions = FilterActionsMobile(actions);
			return Json(actions, JsonRequestBehavior.AllowGet);
		}

		public JsonResult GetFilteredFolderViewDataForMobile(string folderId)
		{
			AbstractUserContext userContext = ((DecisionsIdentity)User.Identity).UserContext;
			
			FolderViewData folderViewData = ServiceHolder.FolderServiceClient.GetFolderViewData(userContext, folderId, EntityActionType.FormInstance);
            var vm = new SilverlightPageViewModel()
			{
			    FolderId = folderId,
			    PageName = folderViewData.DefaultPageName,
			    IsSLPage = false,
			    ViewData = folderViewData
			};

            // FilteredPages overwrites vm's configuration for each page, so vm serves only as a
            // working object here. The JSON carries folderViewData with its reduced Pages and
            // ActionHeaders.
            folderViewData.Pages = FilteredPages(vm);
			folderViewData.ActionHeaders = FilterActionsMobile(folderViewData.ActionHeaders);
			return Json(folderViewData, JsonRequestBehavior.AllowGet);
		}

		/// <summary>
		/// Keeps an action only if it is not a create-element or element-preview action, its Tp is
		/// listed in actionToBeShownMobile, and it does not navigate on a dialog. The result is
		/// sorted by Name. A null input gives null rather than an empty array.
		/// </summary>
		private static ActionHeader[] FilterActionsMobile(IEnumerable<ActionHeader> filterActions)
		{
			if (filterActions == null) return null;
			return
				filterActions.Where(
					action => !action.IsCreateElementAction && !action.IsViewElementPreviewAction && actionToBeShownMobile.Contains(action.Tp) && IsNotNavigateOnDialog(action)).OrderBy(s => s.Name).ToArray();
		}

        private static bool IsNotNavigateOnDialog(ActionHeader action)
        {
            NavigateActionHeader activeAction = action as NavigateActionHeader;
            if (activeAction == null) return true;
            // Only the third '|' field decides: "x|y|1" is excluded, while "x|y|0" and "x|y" are
            // kept. Actions that are not NavigateActionHeader always pass.
            string[] actParams = activeAction.Ni.Split('|');
            if (actParams.Length >= 3)
                return actParams[2] != "1";
            return true;
        }

		/// <summary>
		/// A page enters the result once, in folder order, when any top-level child of its root, or
		/// a descendant reached through containers, has an available view. Pages whose root is null
		/// are left out.
		/// </summary>
		private ViewPageData[] FilteredPages(SilverlightPageViewModel silverlightPageViewModel)
		{
		    AbstractUserContext userContext = ((DecisionsIdentity) User.Identity).UserContext;

            List<ViewPageData> filtered = new List<ViewPageData>();
            if (silverlightPageViewModel.ViewData.Pages != null && silverlightPageViewModel.ViewData.Pages.Length > 0)
            {
                var pages = silverlightPageViewModel.ViewData.Pages.OfType<SilverlightPortalPage>();
                foreach (SilverlightPortalPage page in pages)
                {
                    byte[] objectGraphHash = ServiceHolder.ConfigurationStorageServiceClient.GetConfigurationData(userContext, page.ConfigurationStorageID);
                    ObjectGraphSerializer.Deserialize(objectGraphHash, silverlightPageViewModel);
                    if (silverlightPageViewModel.Root != null)
                    {
                        foreach (var child in silverlightPageViewModel.Root.GetChildrenOneLevel<IFormComponent>())
                        {
                            // HasView adds the page to filtered when it returns true, so breaking
                            // here stops a second add for the same page.
                            if (
                                HasView(child,
                                    silverlightPageViewModel.ViewData.Pages.FirstOrDefault(p => p.ViewPageName == page.ViewPageName), filtered, silverlightPageViewModel.ViewData.Pages))
                                break;
                        }
                    }
                }
            }
            return filtered.ToArray();
		}

		/// <summary>
		/// Without filtered and orignal, it only answers whether a view exists. With them, the
		/// first leaf that has an available view adds page to filtered and ends the search.
		/// </summary>
		private bool HasView(IFormComponent child, ViewPageData page = null, List<ViewPageData> filtered = null, ViewPageData[] orignal = null)
		{
            // Containers are not tested themselves. The search descends into their direct children
            // depth first and returns on the first hit.
            if (child is SilverContainerBase)
            {
                foreach (var originalChild in child.GetChildrenOneLevel<IFormComponent>())
                {
                    // The page passed down is looked up again in orignal by name, so the same
                    // entry is carried through the recursion. Without orignal, null is passed.
                    ViewPageData originalPage = orignal != null
                        ? orignal.FirstOrDefault(p => p.ViewPageName == page.ViewPageName)
                        : null;
                    if (HasView(originalChild, originalPage, filtered, orignal))
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (IsViewAvailable(child, false))
                {
                    if (filtered != null) filtered.Add(page);
                    return true;
                }
            }
            // Reached for a leaf without a view, or for a container none of whose children has
            // one, including an empty container.
            return false;
        }
    }
}
