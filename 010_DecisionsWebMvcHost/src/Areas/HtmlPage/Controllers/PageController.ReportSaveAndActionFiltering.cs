/*
 * Handles report saving, action-list filtering and the tile and matrix report views for the page
 * controller. Most report actions take the current user's context from the DecisionsIdentity,
 * build a report view context through ReportViewServiceClient, and then use that context's
 * ContextId for further service calls. OnSaveReport saves the report one of three ways, then
 * rebuilds the context so the viewer model reflects the saved definition. Action filtering
 * decides, per action, whether to keep it, drop it, or add a reflection-made copy whose name ends
 * in " [SL]", depending on whether the request is mobile and on the two Silverlight application
 * settings.
 */
using Decisions.Web.Mvc.Host.Areas.Report.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Welnotec.Components.Page.Matrix;
using TorveNor.Design.Report.Tiles;
using Welnotec.Components.Page.ReportViewer; 
using Welnotec.Components.Page;
using System.Web.Script.Serialization;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer;
using System.Dynamic;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.Utilities;
using Decisions.Web.MVC.Host;
using System.Reflection;
using TorveNor.External;
using System.Configuration;
using TorveNor.Utilities.Storage;
using TorveNor.Utilities.Data.Configuration;
using Decisions.Web.Security;
using System.Web.Configuration;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {
        /// <summary>
        /// Saves the report shown in the viewer according to saveReportMode, then returns the
        /// viewer for the saved report. For a save-as, that is the newly created report; otherwise
        /// it is the original report.
        /// </summary>
        public ActionResult OnSaveReport(ReportViewModel model, string ReportName, string saveReportMode)
        {


            TorveNor.Design.Report.Service.ReportViewServiceClient client = new TorveNor.Design.Report.Service.ReportViewServiceClient();

            string reportID = String.Empty;
            string folderID = String.Empty;
            // A non-blank DefaultReportID takes precedence. Otherwise ReportID is used as is, even
            // when it is null or blank.
            if (model.DefaultReportID != null && !string.IsNullOrWhiteSpace(model.DefaultReportID))
            {
                reportID = (model.DefaultReportID);
            }
            else
            {
                reportID = (model.ReportID);
            }

            // Same precedence for the folder: a non-blank DefaultFolderID wins over FolderId.
            if (model.DefaultFolderID != null && !string.IsNullOrWhiteSpace(model.DefaultFolderID))
            {
                folderID = (model.DefaultFolderID);
            }
            else
            {
                folderID = (model.FolderId);
            }
            var userContext = ((DecisionsIdentity)User.Identity).UserContext;
            // Enum.Parse is case-sensitive here and throws for a null value or a string that is
            // not a SaveReportMode member name or number, so a bad mode fails before anything is
            // saved.
            SaveReportMode filterMode = (SaveReportMode)Enum.Parse(typeof(SaveReportMode), saveReportMode);
            string name = filterMode.ToString();
            TorveNor.Design.Report.Service.Comunication.ReportViewContext viewContext = new TorveNor.Design.Report.Service.Comunication.ReportViewContext();
            TorveNor.Design.Report.Service.Comunication.ReportViewConfiguration viewConfiguration = new TorveNor.Design.Report.Service.Comunication.ReportViewConfiguration();
            // Builds a context for the report as currently stored, using an empty configuration, 0
            // and Html output. The save methods send this context's ContextId and Configuration to
            // the service.
            viewContext = client.BuildReportViewInfo(userContext, reportID, folderID, null, null, viewConfiguration, 0, TorveNor.Design.Report.Service.Comunication.ReportTextOutputType.Html);
            TorveNor.Design.Report.Service.Comunication.ReportViewContext newContext = null;
            // OverrideCurrentReport writes the configuration back to the same report. The two
            // save-as modes create a report named ReportName, either shared (true) or as a
            // personal copy (false). Any other parsed value saves nothing and leaves newContext
            // null.
            switch (filterMode)
                {
                    case SaveReportMode.OverrideCurrentReport:
                       
                        SaveReportDefinition(viewContext);

                        break;
                    case SaveReportMode.SaveAsInSharedFolder:
                       
                        newContext = SaveAsReportDefinition(viewContext, ReportName, true);

                        break;
                    case SaveReportMode.SaveAsMyCopy:
                       
                       newContext= SaveAsReportDefinition(viewContext, ReportName, false);
                        break;
                }
                // The viewer switches to the new report only when a save-as returned a context
                // carrying both IDs. Otherwise the original reportID and folderID are reloaded.
                if(newContext !=null && newContext.ReportId!=null && newContext.FolderId!=null)
                {
                    reportID = newContext.ReportId;
                    folderID = newContext.FolderId;
                }



            

                // The context is rebuilt after saving so the view flags come from the saved
                // definition, not from the pre-save context.
                newContext = client.BuildReportViewInfo(userContext, reportID, folderID, null, null, viewConfiguration, 0, TorveNor.Design.Report.Service.Comunication.ReportTextOutputType.Html);
                // When the service returns null, the model keeps whatever IDs and flags it arrived
                // with.
                if (newContext != null)
                {
                    model.ReportID = newContext.ReportId;

                    model.FolderId = newContext.FolderId;
                    // The grid view is always enabled; every other view type follows what the
                    // rebuilt context reports it has.
                    model.IsGridViewEnabled = true;

                    model.IsChartViewEnabled = newContext.HasCharts;
                    model.IsTileViewEnabled = newContext.HasTiles;
                    model.UsePaging = newContext.HasPaging;
                    model.IsTextViewEnabled = newContext.HasTextSummary;
                    model.IsBlurbViewEnabled = newContext.HasBlurbSummary;
                    model.IsCalendarViewEnabled = newContext.HasCalendar;
                    model.IsMatrixViewEnabled = newContext.HasMatrix;
                    model.HasRuntimeFilters = newContext.HasRuntimeFilters;

                    model.ReportViewContext = newContext;
                    model.ReportViewConfiguration = newContext.Configuration;
                }

            

            return View("_ReportViewer", model);
        }

        /// <summary>
        /// Overwrites the stored report behind the context's ContextId with that context's
        /// Configuration, under the current user's context. The cast to DecisionsIdentity throws
        /// InvalidCastException for any other identity type.
        /// </summary>
        public void SaveReportDefinition(TorveNor.Design.Report.Service.Comunication.ReportViewContext reportViewContext)
        {
            TorveNor.Design.Report.Service.ReportViewServiceClient client = new TorveNor.Design.Report.Service.ReportViewServiceClient();

            var userContext = ((DecisionsIdentity)User.Identity).UserContext;
            client.SaveReport(userContext, reportViewContext.ContextId, reportViewContext.Configuration);
        }

        /// <summary>
        /// Creates a new report named name from the context's Configuration and returns the
        /// service's context for it. OnSaveReport reads ReportId and FolderId from that context to
        /// switch the viewer to the new report.
        /// </summary>
        public TorveNor.Design.Report.Service.Comunication.ReportViewContext SaveAsReportDefinition(TorveNor.Design.Report.Service.Comunication.ReportViewContext reportViewContext, string name, bool shared)
        {
            var client = new TorveNor.Design.Report.Service.ReportViewServiceClient();

            var userContext = ((DecisionsIdentity)User.Identity).UserContext;
            return client.SaveReportAs(userContext, reportViewContext.ContextId, name, reportViewContext.Configuration, shared);
        }
        /// <summary>
        /// Takes a JSON array of actions, deserializes it with JavaScriptSerializer into
        /// BaseActionType objects and runs the instance filtering overload on them.
        /// </summary>
        public BaseActionType[] GetFilteredAction(string action)
        {

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            BaseActionType[] unfilteredActions = serializer.Deserialize<BaseActionType[]>(action);

            unfilteredActions = DoActionFiltering(unfilteredActions);
            return unfilteredActions;
        }
        /// <summary>
        /// Filters action headers for display. Example, non-mobile with both Silverlight settings
        /// true: a create action yields one copy with Id+"RegisterSilverLightActionHandler" and "
        /// [SL]" on Nm. A listed non-create action yields the original plus a " [SL]" copy with the
        /// same Id. An unlisted one yields only the copy. With either setting false, unlisted
        /// actions are dropped. A null array gives an empty result.
        /// </summary>
        public static ActionHeader[] DoActionFiltering(ActionHeader[] actions)
        {

            List<ActionHeader> returnHeaders = new List<ActionHeader>();
            // This static overload asks HomeController whether the request is mobile; the instance
            // overload reads the controller's isMobileRequest member instead.
            bool isMobileRequest = Web.MVC.Host.Controllers.HomeController.IsMobileRequest();
            if (actions != null)
            {
                foreach (ActionHeader header in actions)
                {
                    // On non-mobile requests, create-element actions and names in
                    // editActionsWhichNavigateToDesigner are replaced, not joined, by a copy whose
                    // Id is suffixed. This keeps its Id distinct from any un-suffixed header.
                    if ((header.IsCreateElementAction || (editActionsWhichNavigateToDesigner.Contains(header.Name))) && !isMobileRequest)
                    {
                        object NewObject = CloneObject(header);
                        ((ActionHeader)NewObject).Id = header.Id + "RegisterSilverLightActionHandler";
                        returnHeaders.Add((ActionHeader)NewObject);


                    }
                    else
                    {
                        if (actionToBeShown.Contains(header.Tp))
                        {
                            // On mobile, only types in actionToBeShown survive, and create and
                            // preview actions among them are dropped too.
                            if (isMobileRequest)
                            {
                                if (!header.IsCreateElementAction && (!header.IsViewElementPreviewAction))
                                    returnHeaders.Add(header);

                            }
                            else
                            {
                                returnHeaders.Add(header);
                            }
                            // Convert.ToBoolean yields false for a null setting, so an unset
                            // setting means no " [SL]" copies are added.
                            if (!isMobileRequest && (Convert.ToBoolean(MvcApplication.showSilverlightActions)) && Convert.ToBoolean(MvcApplication.showSilverlight))
                            {
                                object NewObject = CloneObject(header);
                              
                                returnHeaders.Add((ActionHeader)NewObject);
                            }
                        }
                        else
                        {
                            // Types not in actionToBeShown appear only as the " [SL]" copy, and
                            // only on non-mobile requests with both settings on.
                            if (!isMobileRequest && (Convert.ToBoolean(MvcApplication.showSilverlightActions)) && Convert.ToBoolean(MvcApplication.showSilverlight))
                            {
                                object NewObject = CloneObject(header);
                          

                                returnHeaders.Add((ActionHeader)NewObject);
                            }
                        }
                    }
                }
            }

            return returnHeaders.ToArray();
        }

        /// <summary>
        /// Same rules for BaseActionType with three differences. Create actions are detected by
        /// type, the suffix goes on ActionUniqueName, and on mobile every listed type is kept,
        /// including create and preview actions.
        /// </summary>
        public BaseActionType[] DoActionFiltering(BaseActionType[] actions)
        {

            List<BaseActionType> returnHeaders = new List<BaseActionType>();
            bool isMobileRequest = this.isMobileRequest;
            foreach (BaseActionType header in actions)
            {
                // IsSubclassOf is false for an object whose exact type is CreateElementAction, so
                // only derived types take this branch by type.
                if ((header.GetType().IsSubclassOf(typeof(CreateElementAction)) || (editActionsWhichNavigateToDesigner.Contains(header.Name))) && !isMobileRequest)
                {
                    object NewObject = CloneObject(header);
                    ((BaseActionType)NewObject).ActionUniqueName = header.ActionUniqueName + "RegisterSilverLightActionHandler";
                    returnHeaders.Add((BaseActionType)NewObject);


                }
                else
                {
                    if (actionToBeShown.Contains(header.Tp))
                    {
                        returnHeaders.Add(header);
                        if (!isMobileRequest && (Convert.ToBoolean(MvcApplication.showSilverlightActions)) && Convert.ToBoolean(MvcApplication.showSilverlight))
                        {
                            object NewObject = CloneObject(header);
                         

                            returnHeaders.Add((BaseActionType)NewObject);
                        }
                    }
                    else
                    {
                        if (!isMobileRequest && (Convert.ToBoolean(MvcApplication.showSilverlightActions)) && Convert.ToBoolean(MvcApplication.showSilverlight))
                        {
                            object NewObject = CloneObject(header);

                            returnHeaders.Add((BaseActionType)NewObject);
                        }
                    }
                }
            }

            return returnHeaders.ToArray();
        }


        /// <summary>
        /// Makes a shallow copy by creating a new instance of the same type and copying every
        /// writable public property. Reference values are shared, not duplicated. InvokeMember with
        /// CreateInstance needs a public parameterless constructor and throws otherwise. Read-only
        /// properties and fields are left at their defaults.
        /// </summary>
        private static object CloneObject(object o)
        {
            Type type = o.GetType();
            PropertyInfo[] properties = type.GetProperties();
            object uiActionHeader = type.InvokeMember("", BindingFlags.CreateInstance, null, o, null);
            foreach (PropertyInfo p in properties)
            {
                if (p.CanWrite)
                {
                    // The display name property ("Nm" on ActionHeader, "Name" otherwise) gets "
                    // [SL]" appended. For example, "Edit" becomes "Edit [SL]", and a null name
                    // becomes " [SL]".
                    if (p.Name == (o is ActionHeader ? "Nm" : "Name"))
                        p.SetValue(uiActionHeader, p.GetValue(o, null) + " [SL]", null);
                    else
                        p.SetValue(uiActionHeader, p.GetValue(o, null), null);

                }

            }

            return uiActionHeader;
        }



        /// <summary>
        /// Builds a fresh context from the model's report and folder IDs, fetches that context's
        /// tiles, and passes the IDs and the new ContextId to the view through ViewData.
        /// </summary>
        public ActionResult RenderTilesView(ReportViewModel model)
        {
            var userContext = ((DecisionsIdentity)User.Identity).UserContext;
            TorveNor.Design.Report.Service.ReportViewServiceClient client = new TorveNor.Design.Report.Service.ReportViewServiceClient();
            TorveNor.Design.Report.Service.Comunication.ReportViewConfiguration viewConfiguration = new TorveNor.Design.Report.Service.Comunication.ReportViewConfiguration();
            TorveNor.Design.Report.Service.Comunication.ReportViewContext viewContext = client.BuildReportViewInfo(userContext, model.ReportID, model.FolderId, null, null, viewConfiguration, 0, TorveNor.Design.Report.Service.Comunication.ReportTextOutputType.Html);
            Tile[] reportTiles = client.GetTiles(userContext, viewContext.ContextId);

            // TileType is set to a fixed label, not read from the report.
            this.ViewData["TileType"] = "Entity Type Short Name";
            this.ViewData["ReportId"] = model.ReportID;
            this.ViewData["FolderId"] = model.FolderId;
            this.ViewData["reportContextId"] = viewContext.ContextId;
            this.ViewData["instanceId"] = model.InstanceID;

            return View("_TileReportViewerView", reportTiles);
        }

        /// <summary>
        /// Unlike RenderTilesView, this reuses the ContextId the mobile model already carries and
        /// the client from ServiceHolder, so no new context is built.
        /// </summary>
        public ActionResult RenderTilesViewForMobile(ReportViewerPartCompactModel model)
        {
            var userContext = ((DecisionsIdentity)User.Identity).UserContext;
          
            TorveNor.Design.Report.Service.ReportViewServiceClient client = ServiceHolder.ReportViewServiceClient;
            Tile[] reportTiles = client.GetTiles(userContext, model.ContextId);

            this.ViewData["TileType"] = "Entity Type Short Name";
            this.ViewData["ReportId"] = model.ReportId;
            this.ViewData["FolderId"] = model.FolderId;
            this.ViewData["reportContextId"] = model.ContextId;
            this.ViewData["instanceId"] = model.InstanceId;

            return View("_TileReportViewerView", reportTiles);
        }

        /// <summary>
        /// initialData is JSON for a ReportViewerPart. Only its column, row and item sizing
        /// settings are copied onto a new MatrixPart. The matrix output comes from a freshly built
        /// context for reportId and folderId.
        /// </summary>
        public ActionResult RenderMatrixView(string ah, string aw, string reportId, string folderId, string initialData, string InstanceID, string componentId)
        {
            var serializer = new JavaScriptSerializer();
            var parsedData = serializer.Deserialize<ReportViewerPart>(initialData);

            MatrixPart part = new MatrixPart();
            part.ReportId = reportId;
            part.ColumnSizeMode = parsedData.ColumnSizeMode;
            part.ColumnDesiredWidth = parsedData.ColumnDesiredWidth;
            part.MinimumColumnWidth = parsedData.MinimumColumnWidth;
            part.RowSizeMode = parsedData.RowSizeMode;
            part.RowDesiredHeight = parsedData.RowDesiredHeight;
            part.MinimumRowHeight = parsedData.MinimumRowHeight;
            part.ItemSizeMode = parsedData.ItemSizeMode;
            part.ItemHeight = parsedData.ItemHeight;
            part.ItemWidth = parsedData.ItemWidth;

            var userContext = ((DecisionsIdentity)User.Identity).UserContext;
            TorveNor.Design.Report.Service.ReportViewServiceClient client = new TorveNor.Design.Report.Service.ReportViewServiceClient();
            TorveNor.Design.Report.Service.Comunication.ReportViewConfiguration viewConfiguration = new TorveNor.Design.Report.Service.Comunication.ReportViewConfiguration();
            TorveNor.Design.Report.Service.Comunication.ReportViewContext viewContext = client.BuildReportViewInfo(userContext, reportId, folderId, null, null, viewConfiguration, 0, TorveNor.Design.Report.Service.Comunication.ReportTextOutputType.Html);
            TorveNor.Design.Report.Matrix.Output output = client.ComputeReportViewInfoMatrix(userContext, viewContext.ContextId);

            // An ExpandoObject gets its members at runtime, so nothing checks these member names
            // at compile time against how _MatrixPartView uses them.
            dynamic model = new ExpandoObject();
            model.ReportId = reportId;
            model.FolderId = folderId;
            model.matrix = part;
            model.output = output;
            model.instanceIdForReportHeader = InstanceID;
            model.componentId = componentId;
            // The new ContextId goes to the view along with the IDs, matching what the tile views
            // put in ViewData.
            model.reportContextId = viewContext.ContextId;

            return View("_MatrixPartView", model);
        }

        /// <summary>
        /// Renders the matrix view with the given object as its model, without building a context
        /// or computing output.
        /// </summary>
        public ActionResult RenderMatrixPart(dynamic dynamicObject)
        {

            return View("_MatrixPartView", dynamicObject);
        }
    }
}
