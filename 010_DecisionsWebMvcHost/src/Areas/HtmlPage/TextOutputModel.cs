using System.Linq;
using System.Web;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage
{
    /// <summary>
    /// Model used to wrap the info of text output
    /// </summary>
    public class TextOutputModel
    {

        /// <summary>
        /// id of the div
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// output mode, show action bar after column title row
        /// </summary>
        public string outputMode { get; set; }

        /// <summary>
        /// the report id
        /// </summary>
        public string reportId { get; set; }

        /// <summary>
        /// the folder id
        /// </summary>
        public string folderId { get; set; }

        /// <summary>
        /// show action bar if all the actions of report added more than number what specified
        /// </summary>
        public bool showActionBar { get; set; }

        /// <summary>
        /// Min number of primary actions
        /// </summary>
        public int minPrimaryActions { get; set; }

        /// <summary>
        /// Min number of secondary actions
        /// </summary>
        public int minSecondaryActions { get; set; }

        /// <summary>
        /// The intance path of Report component
        /// </summary>
        public string instanceID { get; set; }

        /// <summary>
        /// The context id of report
        /// </summary>
        public string reportViewContext { get; set; }

        /// <summary>
        /// indicate whether the click action is drillDown
        /// </summary>
        public bool isDrill { get; set; }

        /// <summary>
        /// The search text in the right panel of report
        /// </summary>
        public string searchString { get; set; }

        /// <summary>
        /// The column no displayed while click on search column<br/>
        /// Only used for text output in drill down<br/>
        /// Inner column id if IsDrill is true
        /// </summary>
        public int columnToDisplay { get; set; }

        /// <summary>
        /// The page index number, number start from 1
        /// </summary>
        public int pageIndex { get; set; }

        /// <summary>
        /// Row numbers on every page
        /// </summary>
        public int rowPerPage { get; set; }

        /// <summary>
        /// The group number of report
        /// </summary>
        public int groupNo { get; set; }

        /// <summary>
        /// whether use matrix as source
        /// </summary>
        public bool useMatrixAsSource { get; set; }

        /// <summary>
        /// Key for the report's search state.
        /// </summary>
        public string reportSearchKey { get; set; }

        /// <summary>
        /// indicate whether the DrillDown click was fired on Tile
        /// </summary>
        public bool isDrillForTile { get; set; }

        /// <summary>
        /// TileType
        /// </summary>
        public string tileType { get; set; }

        /// <summary>
        /// TileID
        /// </summary>
        public string TileID { get; set; }

        /// <summary>
        /// Text shown when the report returns no rows.
        /// </summary>
        public string NoDataMessage { get; set; }
    }

}
