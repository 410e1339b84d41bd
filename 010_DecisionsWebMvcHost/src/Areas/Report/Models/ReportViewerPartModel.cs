/*
 * Bundles a report view model with a typed component model of the ReportViewerPart, a drill flag
 * and an Ids string, for rendering one report viewer part.
 */
using Welnotec.Components.Page.ReportViewer;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using TorveNor;
using TorveNor.ServiceLayer;

namespace Decisions.Web.Mvc.Host.Areas.Report.Models
{
    public class ReportViewerPartModel
    {
        public ReportViewModel ReportViewModel { get; set; }
        public TypedSilverlightComponentModel<ReportViewerPart> ReportViewerPart { get; set; }
        public bool IsDrill { get; set; }
        public string Ids { get; set; }
    }
}
