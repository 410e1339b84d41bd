/*
 * Holds the contents of one designer folder for display: item and group lists, sort keys, paging
 * values and image bytes keyed by string; it has no behaviour of its own.
 */
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using System.Collections.Generic;
using System.Web;

namespace Decisions.Web.Mvc.Host.Controllers
{
    /// <summary>
    /// this model will hold the item of a specific folder
    /// </summary>
    public class DesignerFilteredModel
    {
        public string FolderId { get; set; }
        public string ComponentId { get; set; }
        public List<DesignerFolderItem> itemSource { get; set; }
        public List<DesignerFolderItem> groupSource { get; set; }
        public List<string> SortByElement { get; set; }
        public string InstanceId { get; set; }
        /// <summary>
        /// The paging fields are set separately, and nothing here keeps numberOfPages in step with
        /// the item lists.
        /// </summary>
        public int currentPage { get; set; }
        public int numberOfDesignerItemOnOnePage { get; set; }
        public int numberOfPages { get; set; }
        public Dictionary<string, int> itemFilterType { get; set; }
        public Dictionary<string, byte[]> imagefile { get; set; }
    }
}
