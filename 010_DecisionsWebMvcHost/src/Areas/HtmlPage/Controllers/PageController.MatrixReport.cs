/*
 * Two MVC actions that render the "_MatrixPartView" view for a matrix report. LoadMatrixReport
 * asks ReportViewServiceClient to build a new report view context, computes its matrix and puts
 * the context id into the model. FilterMatrixSearch takes such a context id back and recomputes
 * the matrix, filtered by search text when there is any. Both deserialize the JSON matrix part and
 * fill a dynamic model with the same fields.
 */
using TorveNor.Design.Report.Service;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    using TorveNor;
    using TorveNor.Design.Report;
    using TorveNor.Design.Report.Matrix;
    using TorveNor.Design.Report.Service.Comunication;
    using TorveNor.ServiceLayer;
    using TorveNor.ServiceLayer.Utilities;
    using Decisions.Web.Security;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;

    public partial class PageController : Controller
    {
        /// <summary>
        /// Reuses an existing report context rather than building one, so reportContextId must come
        /// from an earlier build such as LoadMatrixReport.
        /// </summary>
        public ActionResult FilterMatrixSearch(string matrix, string folderId, string instanceIdForReportHeader, string componentId, string searchText, string reportContextId)
        {
            // need to deserialize matrix and get reportId from serialization
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            Welnotec.Components.Page.Matrix.MatrixPart matrixPart = serializer.Deserialize<Welnotec.Components.Page.Matrix.MatrixPart>(matrix);
            // The cast throws InvalidCastException if the identity is not a DecisionsIdentity.
            AbstractUserContext user = ((DecisionsIdentity)this.User.Identity).UserContext;

            ReportViewServiceClient rvClient = new ReportViewServiceClient();
            // This initial value is always replaced by one of the two branches below.
            Output matrixVal = new Output();
            // An empty string is mapped to the "*Null*" sentinel, so "" and "*Null*" both get the
            // unfiltered matrix; a null searchText matches neither and goes to the filtered call.
            if (searchText == "")
            {
                searchText = "*Null*";
            }

            if (searchText == "*Null*")
            {
                matrixVal = rvClient.ComputeReportViewInfoMatrix(user, reportContextId);
            }
            else
            {
                matrixVal = rvClient.ComputeFilteredReportViewInfoMatrix(user, reportContextId, searchText);
            }

            // create a model to pass to the view
            dynamic model = new System.Dynamic.ExpandoObject();
            // ReportId is read from the deserialized matrix part here, since this action takes no
            // reportId parameter.
            model.ReportId = matrixPart.ReportId;
            model.FolderId = folderId;
            model.matrix = matrixPart;
            model.output = matrixVal;
            model.instanceIdForReportHeader = instanceIdForReportHeader;
            model.componentId = componentId;
            model.reportContextId = reportContextId;

            // return the matrix view
            return View("_MatrixPartView", model);
        }

        public ActionResult LoadMatrixReport(string matrix, string folderId, string reportId, string instanceIdForReportHeader, string componentId)
        {
            AbstractUserContext user = ((DecisionsIdentity)User.Identity).UserContext;
            ReportViewServiceClient rvClient = new ReportViewServiceClient();
            ReportViewConfiguration reportViewConfig = new ReportViewConfiguration();
            ReportViewContext context = rvClient.BuildReportViewInfo(user, reportId, folderId, null, null, reportViewConfig, 0, ReportTextOutputType.AsHtml);
            // The context id goes into the model so later filter requests can reuse this context.
            string reportContextId = context.ContextId;
            Output matrixVal = rvClient.ComputeReportViewInfoMatrix(user, context.ContextId);

            // need to deserialize matrix
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The matrix is deserialized only after the service calls, so a malformed string fails
            // after the context is already built.
            Welnotec.Components.Page.Matrix.MatrixPart matrixPart = serializer.Deserialize<Welnotec.Components.Page.Matrix.MatrixPart>(matrix);

            // create a model to pass to the view
            dynamic model = new System.Dynamic.ExpandoObject();
            model.ReportId = reportId;
            model.FolderId = folderId;
            model.matrix = matrixPart;
            model.output = matrixVal;
            model.instanceIdForReportHeader = instanceIdForReportHeader;
            model.componentId = componentId;
            // The model has the same fields as in FilterMatrixSearch, so both actions render the
            // same view.
            model.reportContextId = reportContextId;

            // return the matrix view
            return View("_MatrixPartView", model);
        }
    }
}
