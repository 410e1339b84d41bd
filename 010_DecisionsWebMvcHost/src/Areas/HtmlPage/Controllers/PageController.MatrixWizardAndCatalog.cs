/*
 * These controller actions return HTML for page parts: a matrix report after a row or column
 * dimension is shown or hidden, the matrix add wizard and its dimension picker, a service catalog
 * listing with folder navigation, and a designer folder viewer. Each action reads the user context
 * from the current DecisionsIdentity, creates its own service client, and passes the result to a
 * view or returns raw content. The actions share no state. In the matrix action, visibility must
 * change before the output is computed.
 */
using Decisions.Web.Mvc.Host.Controllers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using TorveNor;
using TorveNor.Design.Flow;
using TorveNor.Design.Flow.Service;
using TorveNor.Design.ProjectImportExport;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.ConfigurationStorage.Types;
using TorveNor.ServiceLayer.Services.Entity;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Services.ProjectImportExport;
using TorveNor.ServiceLayer.Services.ServiceCatalog;
using TorveNor.ServiceLayer.Utilities;
using Decisions.Web.Mvc.Host;
using Welnotec.Components.Page.ExportReport;
using TorveNor.Design.Report.Service;
using TorveNor.Design.ProjectImportExport.TimeVariable;
using Decisions.InteropHacks;
using System.Dynamic;
using TorveNor.Design.Report.Service.Comunication;
using TorveNor.Design.Report.Matrix;
using Welnotec.Components.Page.Matrix;
using Decisions.Web.Security;
using Welnotec.Components.Page.ReportPart.ReportPartConfigs;
using Welnotec.Components.Page.DesignerFolder;
using TorveNor.ServiceLayer.Actions.Flow;
using TorveNor.ServiceLayer.Actions.Dynamic;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {

        #region MatrixReportPart Calls
        public ActionResult ShowHideMatrixRowCol(string folderId, string reportId, string searchText, string instanceIdForReportHeader, string componentId, string loadType, string reportContextId, string dimentionId, string dimentionName, string typeOfCell, string dimentionType, string keepSearchOpen, string isHide)
        {
            // The view gets an ExpandoObject as its model, so these dynamic member names,
            // including the spelling SeacrhText, are the only keys it receives; renaming one here
            // changes what the view sees.
            dynamic viewBag = new ExpandoObject();
            // Sending reportId, folderId, loadType and reportContextId to determin configuration in _MatrixPartView
            viewBag.ReportId = reportId;
            viewBag.FolderId = folderId;
            // KeepSearchOpen is true only for the exact string "true"; "True", null or any other
            // value leaves the search closed.
            viewBag.matrix = new MatrixPart()
            {
                ShowSilverpartHeader = true,
                ReportId = reportId,
                KeepSearchOpen = keepSearchOpen == "true",
                ShowConfiguration = true
            };
            viewBag.SeacrhText = searchText;
            viewBag.instanceIdForReportHeader = instanceIdForReportHeader;
            viewBag.componentId = componentId;
            viewBag.LoadType = loadType;
            viewBag.reportContextId = reportContextId;
            // Both flags use exact, case-sensitive string matches: typeOfCell "Row" targets a row
            // dimension, while "row", "Column" or null all target a column. Likewise only "true"
            // hides.
            bool isRow = (typeOfCell == "Row");
            bool isHideBool = (isHide == "true");
            AbstractUserContext userContext = ((DecisionsIdentity)User.Identity).UserContext;
            ReportViewServiceClient client = new ReportViewServiceClient();
            // The dimension change is applied on the service side before either compute call
            // below, so the recomputed output already reflects it; swapping the order would render
            // the matrix from before the toggle.
            if (isHideBool)
            {
                client.HideMatrixDimensionByName(userContext, reportContextId, dimentionId, dimentionName, isRow);
            }
            else
            {
                client.ShowMatrixDimensionByName(userContext, reportContextId, dimentionId, dimentionName, isRow);
            }

            TorveNor.Design.Report.Matrix.Output output = null;
            
            // The literal "*Null*" means no search filter and takes the unfiltered computation.
            // Every other value goes to the filtered call with searchText passed unchanged.
            if(searchText == "*Null*")
            {
                output = client.ComputeReportViewInfoMatrix(userContext, reportContextId);
            }
            else
            {
                output = client.ComputeFilteredReportViewInfoMatrix(userContext, reportContextId, searchText);
            }
            
            // We have the output of reportContext let set it to viewBag as
            viewBag.output = output;

            // Calling ghost part/report page with viewBag (Some Info of our call)
            return View("_MatrixPartView", viewBag);
        }
        #endregion MatrixReportPart Calls

        #region Wizard
        /// <summary>
        /// Only the exact string "false" builds a fresh wizard from the report's fields. Any other
        /// isRestore value, including null, takes the restore branch, which rebuilds the wizard
        /// from JSON.
        /// </summary>
        public ActionResult RunAddWizard(string componentId, string reportContextId, string isRestore, string restoreVal, string restoreData)
        {
            AbstractUserContext userContext = ((DecisionsIdentity)User.Identity).UserContext;
            if (isRestore == "false")
            {
                ReportViewServiceClient client = new ReportViewServiceClient();
                ReportFieldInfo[] fields = client.GetFields(userContext, reportContextId);
                ViewData["MatrixComponentId"] = componentId;
                ViewData["IsRestore"] = "false";
                ViewData["RestoreValue"] = restoreVal;
                // When the service returns no field array, an empty content result is sent instead
                // of the wizard view.
                if (fields != null)
                {
                    return View("_MatrixAddWizard", new MatrixAddWizard(fields, null));
                }
                else
                {
                    return Content("");
                }
            }
            else
            {
                System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                // restoreData must be a JSON array of DataDimension objects. The list becomes the
                // wizard's second constructor argument, and the fields argument is null, which is
                // the reverse of the fresh case above.
                List<DataDimension> restoreList = serializer.Deserialize(restoreData, typeof(List<TorveNor.Design.Report.Matrix.DataDimension>)) as List<TorveNor.Design.Report.Matrix.DataDimension>;
                ViewData["MatrixComponentId"] = componentId;
                ViewData["IsRestore"] = "true";
                ViewData["RestoreValue"] = restoreVal;

                return View("_MatrixAddWizard", new MatrixAddWizard(null, restoreList.ToArray()));
            }
        }
        /// <summary>
        /// Builds one clickable div per dimension whose DimensionTypeName is not null. A null array
        /// from the service yields empty content.
        /// </summary>
        public ActionResult GetDimensionsForType(string typeName, string field, string isRowDimension)
        {
            AbstractUserContext userContext = ((DecisionsIdentity)User.Identity).UserContext;
            ReportViewServiceClient client = new ReportViewServiceClient();
            AbstractDimension[] dimensionsForType = client.GetDimensionsForType(userContext, typeName);
            string html = "";
            if (dimensionsForType != null)
            {
                foreach (AbstractDimension dimension in dimensionsForType)
                {
                    // String in the respeciv dimension
                    string dimensionTypeName = dimension.DimensionTypeName; 
                    // The runtime full type name of the concrete dimension class, not the display
                    // name, goes into the dimensionType attribute, so the next picker step
                    // receives a type identifier.
                    string typeOfTypedDimension = dimension.GetType().FullName;
                    if (dimensionTypeName != null)
                    {
                        
                        // Every attribute value and the label are HTML-encoded before being
                        // joined, so quotes or angle brackets in field or type names cannot break
                        // the markup.
                        html += "<div class='MatrixAddWizardField DimensionType' onclick='fieldPickerStep(this)' dimensionType='" + HttpUtility.HtmlEncode(typeOfTypedDimension) + "' field='" + HttpUtility.HtmlEncode(field) + "' isRowDimension='" + HttpUtility.HtmlEncode(isRowDimension) + "'>" + HttpUtility.HtmlEncode(dimensionTypeName) + " </div>";
                    }
                }
            }
            return Content(html);
        }
        #endregion Wizard

        #region ServiceCatalogue
        public ActionResult DisplayServiceCatalog(string folderId, string componentId, string styleToDisplay)
        {
            ServiceCatalogServiceClient client = new ServiceCatalogServiceClient();
            var userContext = ((DecisionsIdentity)User.Identity).UserContext;
            var serviceCatalogItems = client.GetServiceCatalogItemsByFolderId(userContext, folderId);
            // LINQ orderby sorts ascending and is stable: items with CatalogItemOrder 3, 1, 2 come
            // out as 1, 2, 3, and items with equal order keep the order the service returned.
            var sortedCatalogItems = from catalogItem in serviceCatalogItems orderby catalogItem.CatalogItemOrder select catalogItem;
            serviceCatalogItems = sortedCatalogItems.ToArray();
            ViewData["componentId"] = componentId;
            ViewData["styleToDisplay"] = styleToDisplay;
            ViewData["folderId"] = folderId;
            return PartialView("_PartialServiceCatalogView", serviceCatalogItems);
        }

        public ActionResult NavigateToFolder(string folderID)
        {
            var userContext = ((DecisionsIdentity)User.Identity).UserContext;
            var folderClient = new FolderServiceClient();
            var folder = folderClient.GetByID(userContext, folderID);
            // Prefixes the folder's full path with the app-relative "~/Path/". For example, a
            // FullPath of "A/B" redirects to "~/Path/A/B".
            return Redirect(string.Format("{0}{1}", "~/Path/", folder.FullPath));
        }

        [System.Web.Mvc.HttpGet]
        public ActionResult NavigateToFolderURL(string folderID)
        {
            var userContext = ((DecisionsIdentity)User.Identity).UserContext;
            var folderClient = new FolderServiceClient();
            var folder = folderClient.GetByID(userContext, folderID);
            // A RedirectResult is built only to read its Url, which holds the string passed in, so
            // the response is the text "~/Path/..." rather than an HTTP redirect. The caller must
            // navigate itself.
            return Content(Redirect(string.Format("{0}{1}", "~/Path/", folder.FullPath)).Url);
        }
        #endregion ServiceCatalogue

        #region DesignerFolder

        public ActionResult RenderDesignerFolderView(DesignerFolderViewer model, string componentId, string folderId, string InstanceId)
        {
            var userContext = ((DecisionsIdentity)User.Identity).UserContext;
            var client = new ConfigurationStorageServiceClient();
            DesignerFolderItem[] FolderItems = client.GetDesignerItems(userContext, folderId);

            // DesignerFilter, another member of this controller, gets the fetched items with
            // "Name" as the initial sort key. Its last three arguments are null.
            DesignerFilteredModel filteredModel = DesignerFilter(folderId, "Name", FolderItems, null, null, null);
            // The same four names fill both SortByElement on the model and the dropdown below, so
            // the two lists stay in step.
            string[] sortingfield = { "Name", "Type", "Create Date", "Modify Date" };
            filteredModel.FolderId = folderId;
            filteredModel.ComponentId = componentId;
            filteredModel.InstanceId = InstanceId;
            filteredModel.SortByElement = sortingfield.ToList<string>();

            // Text and Value are the same string, so the selected dropdown value equals its label,
            // for example "Create Date".
            var Newitems = sortingfield.Select(s => new { Text = s, Value = s });
            var selectlist = Newitems.ToList();
            SelectList drowdownList = new SelectList(selectlist, "Text", "Value");

            ViewData["sortBylist"] = drowdownList;
            return View("_DesignerFolderViewer", filteredModel);
        }

        #endregion

    }
}
