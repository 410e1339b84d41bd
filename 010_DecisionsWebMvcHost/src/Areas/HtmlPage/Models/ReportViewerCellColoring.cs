namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
    /// <summary>
    /// Colours of a report grid cell (ColumnName set) or of a whole row, as six-digit hex codes,
    /// for the grid script.
    /// </summary>
    public class ReportViewerCellColoring
    {
        public string RowID { get; set; }
        public string ColumnName { get; set; }
        public string BackGroundColor { get; set; }
        public string BackGroundSelectedColor { get; set; }
        public string ForeGroundColor { get; set; }
        public string ForeGroundSelectedColor { get; set; }
    }
}
