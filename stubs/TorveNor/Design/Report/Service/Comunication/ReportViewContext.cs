// Stand-in for the platform's running view of a report (a row of the stand-in store's "reportcontexts" table): not the maker's code.
using TorveNor.Design.Report.Matrix;
using TorveNor.Design.Report.SubcalcFields;
namespace TorveNor.Design.Report.Service.Comunication
{
    public partial class ReportViewContext
    {
        public string ContextId { get; set; }
        public string ReportId { get; set; }
        public string ReportName { get; set; }
        public string FolderId { get; set; }
        public ReportViewConfiguration Configuration { get; set; } = new ReportViewConfiguration();
        public ReportViewResult ReportViewResult { get; set; }
        public ReportMatrixOutput ReportAggregationData { get; set; }
        public SubCalcFieldDefinition[] SubTotals { get; set; }
        public ChartInfo[] Charts { get; set; } = new ChartInfo[0];
        public bool HasBlurbSummary { get; set; }
        public bool HasTextSummary { get; set; }
        public bool HasCalendar { get; set; }
        public bool HasCharts { get; set; }
        public bool HasMatrix { get; set; }
        public bool HasTiles { get; set; }
        public bool HasPaging { get; set; }
        public bool HasRuntimeFilters { get; set; }
        public int RuntimeFiltersCount { get; set; }
        public bool IsFavorite { get; set; }
    }
}
