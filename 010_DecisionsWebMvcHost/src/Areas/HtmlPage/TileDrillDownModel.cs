using System.Web;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage
{
    /// <summary>
    /// Model used to passing parameter while click on Tile
    /// </summary>
    public class TileDrillDownModel
    {
        /// <summary>
        /// The id of tile component
        /// </summary>
        public string TileId { get; set; }

        /// <summary>
        /// The name of tile component
        /// </summary>
        public string TileName { get; set; }

        /// <summary>
        /// The id of report bound to the tile
        /// </summary>
        public string ReportId { get; set; }

        /// <summary>
        /// The id of folder where the report located
        /// </summary>
        public string FolderId { get; set; }

        /// <summary>
        /// The type of the tile, like 'Chart', 'Square'
        /// </summary>
        public string TileType { get; set; }

        /// <summary>
        /// The id of the original report, where we define the tile
        /// </summary>
        public string ReportContextId { get; set; }

        /// <summary>
        /// The id of the Components
        /// </summary>
        public string ComponentId { get; set; }

        /// <summary>
        /// The group fields of Report, one of them will be used to group row while drilling down the tile
        /// </summary>
        public string GroupingFields { get; set; }

        /// <summary>
        /// SortStyle defined in Report Data Consumer
        /// </summary>
        public string SortStyle { get; set; }
    }
}
