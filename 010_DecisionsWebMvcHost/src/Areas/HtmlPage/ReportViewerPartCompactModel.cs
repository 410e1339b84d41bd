using System.Linq;
using System.Web;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage
{
    /// <summary>
    ///     Model used to wrap some info for compact report viewer page on mobile
    /// </summary>
    public class ReportViewerPartCompactModel
    {
        /// <summary>
        /// Parameterless constructor so the model binder can create it from request data.
        /// </summary>
        public ReportViewerPartCompactModel()
        { }

        /// <summary>
        /// Wraps a part already in hand; InitialData stays null, so Desirialize would then leave
        /// this part as is.
        /// </summary>
        public ReportViewerPartCompactModel(Welnotec.Components.Page.ReportViewer.ReportViewerPart reportViewerPart)
        {
            this.ReportViewerPart = reportViewerPart;
        }

        #region properties

        /// <summary>
        /// ReportViewerPart class includes some info we need
        /// </summary>
        public Welnotec.Components.Page.ReportViewer.ReportViewerPart ReportViewerPart { get; set; }

        /// <summary>
        /// The folder path and the report to be displayed
        /// </summary>
        public string InstanceId { get; set; }

        /// <summary>
        /// The folder Id 
        /// </summary>
        public string FolderId { get; set; }

        /// <summary>
        /// The report id
        /// </summary>
        public string ReportId { get; set; }

        /// <summary>
        /// Only used for for matrix report
        /// </summary>
        public string ReportCellId { get; set; }

        /// <summary>
        /// SummaryOnly, Detail, DetailAndSummary
        /// </summary>
        public string Mode { get; set; }

        /// <summary>
        /// Holds Mode values the viewer may switch between.
        /// </summary>
        public string[] SupportedModes { get; set; }

        public bool IsDrillDownView { get; set; }

        public bool HasRuntimeFilters { get; set; }

        public string ReportName { get; set; }

        public string ContextId { get; set; }

        public string InitialData { get; set; }

        /// <summary>
        /// Set when the viewer is opened by clicking a dashboard tile.
        /// </summary>
        public TileDrillDownModel TileDrillDownModel { get; set; }

        public bool IsFilteredData { get; set; }

        /// <summary>
        /// The id of the Components
        /// </summary>
        public string ComponentId { get; set; }

        #endregion

        /// <summary>
        /// Deserialize from the json string(InitialData), so angular can use this data to show on page
        /// </summary>
        public void Desirialize()
        {
            // With null InitialData the current ReportViewerPart is kept; otherwise it is replaced
            // entirely by the JSON contents.
            if (InitialData != null)
                this.ReportViewerPart = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Welnotec.Components.Page.ReportViewer.ReportViewerPart>(InitialData);
        }
    }
}
