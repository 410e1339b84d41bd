/*
 * Bundles the inputs of a chart drilldown: the report view context, the chart, folder and report
 * identifiers, and grouping options; it is a plain property bag with no behaviour.
 */
using TorveNor.Design.Report.Service.Comunication;

namespace Decisions.Web.Mvc.Host.AjaxModels
{
    public class ChartDrilldownModel
    {
        public ReportViewContext ReportContext { get; set; }

        public string ChardID { get; set; }

        public string ChartInstanceID { get; set; }

        public string FolderId { get; set; }

        public string ReportId { get; set; }

        public bool UseMatrixAsSource { get; set; }

        public string OldContextId { get; set; }

        public bool PutAnyGroupOverXIntoOtherCategory { get; set; }

        public int GroupsOverXCount { get; set; }
        
        public string Title { get; set; }
    }
}
