using TorveNor.Design.UI;

namespace Decisions.Web.Mvc.Host.Models.Search
{
    /// <summary>
    /// Wraps the grid that the search results view renders.
    /// </summary>
    public class EntitySearchResultsViewModel
    {
        /// <summary>
        /// Gets or sets the report.
        /// </summary>
        /// <value>
        /// The report.
        /// </value>
        public DataGrid Report { get; set; }
    }
}
