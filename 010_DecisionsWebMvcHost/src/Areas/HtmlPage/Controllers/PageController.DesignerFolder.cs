/*
 * Filters, sorts and pages the designer items of one folder for the HTML page area, and serves
 * their preview images. DesignerFilter does the core work. It takes the items, or fetches them
 * from ConfigurationStorageServiceClient when none are passed, counts their element types and
 * splits them into itemSource and groupSource by type, tag and search text. It then loads preview
 * bytes for itemSource and sorts both lists. DoDesignerFiltering and RenderDesignerItem turn
 * comma-separated filter strings into arrays, call DesignerFilter, cut itemSource down to one page
 * and render different partial views, while ShowPreviewImage and ShowPreview serve one item's
 * preview.
 */
using Decisions.Web.Mvc.Host.Controllers;
using Decisions.Web.Mvc.Host.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    using TorveNor.ServiceLayer.Services.ConfigurationStorage;
    using TorveNor.ServiceLayer.Utilities;
    using System.Drawing;
    using System.IO;

    public partial class PageController : Controller
    {
        /// <summary>
        /// Builds the model for one folder: itemSource gets items whose ElementTypeInfo is one of
        /// the listed element types, groupSource gets the others that have no thumbnail, and
        /// itemFilterType counts element type names. An empty filterbytype or filterbytag array
        /// counts as no filter, and filterbytype wins when both are given. When sortType matches no
        /// case, both lists keep the order they had in designerFolderItems.
        /// </summary>
        public DesignerFilteredModel DesignerFilter(string folderId, string sortType = "Name", DesignerFolderItem[] designerFolderItems = null, string[] filterbytype = null, string[] filterbytag = null, string searchText = null)
        {
            // The cast throws InvalidCastException if User.Identity is not a DecisionsIdentity.
            AbstractUserContext userContext = ((Security.DecisionsIdentity)User.Identity).UserContext;
            ConfigurationStorageServiceClient csc = new ConfigurationStorageServiceClient();
            DesignerFilteredModel filterItem = new DesignerFilteredModel();
            filterItem.itemSource = new List<DesignerFolderItem>();
            filterItem.groupSource = new List<DesignerFolderItem>();
            filterItem.itemFilterType = new Dictionary<string, int>();

            // Callers may pass items they already hold; only when none are given is the folder
            // read through the service client.
            if (designerFolderItems == null)
            {
                designerFolderItems = csc.GetDesignerItems(userContext, folderId);
            }

            // Names of the element types that go to itemSource; an item whose ElementTypeInfo is
            // outside this list can only become a group.
            string[] types = (from et in new[] { ElementType.Inline, ElementType.Flow, ElementType.Branch, ElementType.Rule, ElementType.Subflow, ElementType.DataType, ElementType.FormType, ElementType.ExternalRule, ElementType.ModuleDependency, ElementType.UnknownElementLoadManual, ElementType.WebService }
                              select et.ToString()
                             ).ToArray();
            List<string> excludedFromTag = new List<string>((from et in new[] { ElementType.Flow, ElementType.FormType, ElementType.Inline, ElementType.Rule, ElementType.Branch, ElementType.DataType, ElementType.Subflow }
                                                             select et.ToString()
                                                            )
                                                           );
            ElementType elementType;
            foreach (DesignerFolderItem designerFolderItem in designerFolderItems)
            {
                // Counting runs over every item before any filter is applied, so the counts do not
                // shrink as filters narrow the lists. Only entries that Enum.TryParse accepts are
                // counted, case-sensitively, and a numeric string also parses. For example, two
                // items that both list "Flow" give itemFilterType["Flow"] = 2.
                foreach(String item in designerFolderItem.ElementType){
                    if (Enum.TryParse(item, out elementType))
                    {
                        if (filterItem.itemFilterType.ContainsKey(item))
                        {
                            filterItem.itemFilterType[item] = filterItem.itemFilterType[item] + 1;
                        }
                        else
                        {
                            filterItem.itemFilterType.Add(item, 1);
                        }
                    }
                }
                if (filterbytype != null && filterbytype.Length >= 1)
                {
                    // This holds whenever ElementTypeInfo is in types, whatever HasThumbnail is;
                    // the thumbnail flag only matters in the group branch below.
                    if ((designerFolderItem.HasThumbnail && types.Contains(designerFolderItem.ElementTypeInfo)) || (types.Contains(designerFolderItem.ElementTypeInfo)))
                    {
                        if (searchText != null && !string.IsNullOrWhiteSpace(searchText))
                        {
                            // The name test ignores case through ToLower, while the tag test needs
                            // a tag equal to the whole search text, case-sensitively. An item that
                            // passes both tests is added once, because the else-if stops at the
                            // first match.
                            if (filterbytype.Any((string p) => p == designerFolderItem.ElementTypeInfo) && designerFolderItem.Name.ToLower().Contains(searchText.ToLower()))
                            {
                                filterItem.itemSource.Add(designerFolderItem);
                            }
                            else if (filterbytype.Any((string p) => p == designerFolderItem.ElementTypeInfo) && designerFolderItem.Tags.Any((string tag) => tag == searchText))
                            {
                                filterItem.itemSource.Add(designerFolderItem);
                            }
                        }
                        else if (filterbytype.Any((string p) => p == designerFolderItem.ElementTypeInfo))
                        {
                            filterItem.itemSource.Add(designerFolderItem);
                        }
                    }
                    else
                    {
                        // groupSource is created at the top, so the null check passes here and
                        // HasThumbnail decides.
                        if (!designerFolderItem.HasThumbnail && filterItem.groupSource != null)
                        {
                            if (searchText != null && !string.IsNullOrWhiteSpace(searchText))
                            {

                                // Groups are matched on name and type only; their tags are not
                                // searched.
                                if (designerFolderItem.Name.ToLower().Contains(searchText.ToLower()) && filterbytype.Any((string p) => p == designerFolderItem.ElementTypeInfo))
                                {
                                    filterItem.groupSource.Add(designerFolderItem);
                                }
                            }
                            else if (filterbytype.Any((string p) => p == designerFolderItem.ElementTypeInfo))
                            {
                                filterItem.groupSource.Add(designerFolderItem);
                            }
                        }
                    }
                }
                else if (filterbytag != null && filterbytag.Length >= 1)
                {
                    // Under a tag filter only items of the listed types can match, so groupSource
                    // stays empty.
                    if ((designerFolderItem.HasThumbnail && types.Contains(designerFolderItem.ElementTypeInfo)) || (types.Contains(designerFolderItem.ElementTypeInfo)))
                    {
                        if (searchText != null && !string.IsNullOrWhiteSpace(searchText))
                        {
                            // An item matches when it carries at least one requested tag, e.g.
                            // filter tags {"a","b"} match an item tagged {"b","c"}.
                            if (filterbytag.Any((string p) => designerFolderItem.Tags.Contains(p)) && designerFolderItem.Name.ToLower().Contains(searchText.ToLower()))
                            {
                                filterItem.itemSource.Add(designerFolderItem);
                            }
                            else if (filterbytag.Any((string p) => designerFolderItem.Tags.Contains(p)) && designerFolderItem.Tags.Any((string tag) => tag == searchText))
                            {
                                filterItem.itemSource.Add(designerFolderItem);
                            }
                        }
                        else if (filterbytag.Any((string p) => designerFolderItem.Tags.Contains(p)))
                        {
                            filterItem.itemSource.Add(designerFolderItem);
                        }
                    }
                }
                else
                {
                    // With neither filter, searchText is not applied and every item of a listed
                    // type is kept.
                    if ((designerFolderItem.HasThumbnail && types.Contains(designerFolderItem.ElementTypeInfo)) || (types.Contains(designerFolderItem.ElementTypeInfo)))
                    {
                        filterItem.itemSource.Add(designerFolderItem);
                    }
                    else
                    {
                        if (!designerFolderItem.HasThumbnail && filterItem.groupSource != null)
                        {
                            filterItem.groupSource.Add(designerFolderItem);
                        }
                    }
                }
            }
            // Preview bytes are fetched for every matched item, before the callers cut out a page,
            // with one service call per item. A missing image is stored as an empty array so the
            // EntityId key still exists, and two items sharing an EntityId make Dictionary.Add
            // throw ArgumentException.
            filterItem.imagefile = new Dictionary<string, byte[]>();
            foreach (DesignerFolderItem entityitem in filterItem.itemSource)
            {
                byte[] imageData = null;
                if (!String.IsNullOrEmpty(entityitem.EntityId))
                {
                    imageData = csc.GetPreviewImage(userContext, entityitem.EntityId);
                    {
                        if (imageData != null)
                        {
                            filterItem.imagefile.Add(entityitem.EntityId, imageData);
                        }
                        else
                        {
                            filterItem.imagefile.Add(entityitem.EntityId, new byte[0]);
                        }
                    }
                }
            }

            // Each case reorders both lists by the same key with OrderBy, which is stable, so
            // items with equal keys keep their filter order.
            switch (sortType)
            {
                case "Name":
                    filterItem.itemSource = new List<DesignerFolderItem>(from s in filterItem.itemSource
                                                                         orderby s.Name
                                                                         select s);
                    if (filterItem.groupSource != null)
                        filterItem.groupSource = (from s in filterItem.groupSource
                                                  orderby s.Name
                                                  select s).ToList();
                    break;
                // Sorts by the first ElementType entry; an item with an empty collection gets
                // null, which the default string order puts first.
                case "Type":
                    filterItem.itemSource = new List<DesignerFolderItem>(from s in filterItem.itemSource
                                                                         orderby s.ElementType.FirstOrDefault()
                                                                         select s);
                    if (filterItem.groupSource != null)
                        filterItem.groupSource = (from s in filterItem.groupSource
                                                  orderby s.ElementType.FirstOrDefault()
                                                  select s).ToList();
                    break;
                case "Create Date":
                    filterItem.itemSource = new List<DesignerFolderItem>(from s in filterItem.itemSource
                                                                         orderby s.CreatedOn
                                                                         select s);
                    if (filterItem.groupSource != null)
                        filterItem.groupSource = (from s in filterItem.groupSource
                                                  orderby s.CreatedOn
                                                  select s).ToList();
                    break;
                case "Modify Date":
                    filterItem.itemSource = new List<DesignerFolderItem>(from s in filterItem.itemSource
                                                                         orderby s.ModifiedOn
                                                                         select s);
                    if (filterItem.groupSource != null)
                        filterItem.groupSource = (from s in filterItem.groupSource
                                                  orderby s.ModifiedOn
                                                  select s).ToList();
                    break;
            }
            // Rebuilds the counts with keys inserted in case-insensitive order so the view can
            // list the types alphabetically.
            filterItem.itemFilterType = filterItem.itemFilterType.Keys.OrderBy(a => a, new CaseInsensitiveComparer()).ToDictionary(p => p, p => filterItem.itemFilterType[p]);
            return filterItem;
        }

        public ActionResult DoDesignerFiltering(string folderid, string componentid, string instanceid, string filterby, string filterbytag, string searchText, string sortby, DesignerFolderItem[] designerFolderItems = null, int currentpage = 0, int totalPages = 0, int numberOfItemsOnOnepage = 0)
        {
            // A null or empty string gives an empty array, which DesignerFilter treats as no
            // filter. Entries are not trimmed, so "Flow, Rule" yields " Rule", which matches no
            // type.
            string[] filter;
            if (!String.IsNullOrEmpty(filterby))
                filter = filterby.Split(',');
            else
                filter = new string[] { };
            string[] filterTag;
            if (!String.IsNullOrEmpty(filterbytag))
                filterTag = filterbytag.Split(',');
            else
                filterTag = new string[] { };

            DesignerFilteredModel filteredDesignerFolderitem;
            // An empty searchText falls back to the null default; DesignerFilter would treat ""
            // the same way through IsNullOrWhiteSpace.
            if (String.IsNullOrEmpty(searchText))
            {
                filteredDesignerFolderitem = DesignerFilter(folderid, sortby, designerFolderItems, filter, filterTag);
            }
            else
            {
                filteredDesignerFolderitem = DesignerFilter(folderid, sortby, designerFolderItems, filter, filterTag, searchText);
            }
            filteredDesignerFolderitem.FolderId = folderid;
            filteredDesignerFolderitem.ComponentId = componentid;
            filteredDesignerFolderitem.InstanceId = instanceid;

            //For Pagination of Navigator
            if (currentpage != 0)
            {
                int startIndex, endIndex;
                // Page 0 skips paging and returns every match, while other pages count from 1.
                // With 30 items, 12 per page and page 3, startIndex is 24, and 24+12 exceeds 30,
                // so endIndex is 29 and six items remain. Page 4 gives startIndex 36 and endIndex
                // 29, so the loop never runs and the page is empty.
                startIndex = currentpage * numberOfItemsOnOnepage - numberOfItemsOnOnepage;
                if (startIndex + numberOfItemsOnOnepage > filteredDesignerFolderitem.itemSource.Count)
                {
                    // This reduces to Count - 1, the last index of the list.
                    endIndex = startIndex + (filteredDesignerFolderitem.itemSource.Count - startIndex) - 1;
                }
                else
                {
                    endIndex = startIndex + numberOfItemsOnOnepage - 1;
                }
                List<DesignerFolderItem> PaginatedDesignerFolderitem = new List<DesignerFolderItem>();
                // endIndex is at most Count - 1 in both branches, so this test passes; an empty
                // page comes from startIndex exceeding endIndex.
                if (endIndex <= filteredDesignerFolderitem.itemSource.Count)
                {
                    for (int j = startIndex; j <= endIndex; j++)
                    {
                        PaginatedDesignerFolderitem.Add(filteredDesignerFolderitem.itemSource[j]);
                    }
                    filteredDesignerFolderitem.itemSource = PaginatedDesignerFolderitem;
                }
            }
            return View("_DesignerFolderFilteredElement", filteredDesignerFolderitem);
        }

        /// <summary>
        /// Works like DoDesignerFiltering but always pages and renders _DesignerItemsView; it also
        /// stores the paging inputs on the model and leaves InstanceId unset.
        /// </summary>
        public ActionResult RenderDesignerItem(string folderid, string componentid, string filterby, string filterbytag, string searchText, string sortby, DesignerFolderItem[] designerFolderItems = null, int currentpage = 0, int totalPages = 0, int numberOfItemsOnOnepage = 0)
        {
            string[] filter;
            if (!String.IsNullOrEmpty(filterby))
                filter = filterby.Split(',');
            else
                filter = new string[] { };
            string[] filterTag;
            if (!String.IsNullOrEmpty(filterbytag))
                filterTag = filterbytag.Split(',');
            else
                filterTag = new string[] { };
            DesignerFilteredModel filteredDesignerFolderitem;
            if (String.IsNullOrEmpty(searchText))
            {
                filteredDesignerFolderitem = DesignerFilter(folderid, sortby, designerFolderItems, filter, filterTag);
            }
            else
            {
                filteredDesignerFolderitem = DesignerFilter(folderid, sortby, designerFolderItems, filter, filterTag, searchText);
            }

            //For Pagination of designer items
            filteredDesignerFolderitem.currentPage = currentpage;
            // totalPages is passed through to the view as given; nothing here derives it from the
            // item count.
            filteredDesignerFolderitem.numberOfPages = totalPages;
            filteredDesignerFolderitem.numberOfDesignerItemOnOnePage = numberOfItemsOnOnepage;
            int startIndex, endIndex;
            // Pages are numbered from 1, and page 0 reads as page 1. Page 2 with 12 items per page
            // gives a startIndex of 12 and an endIndex of 23.
            startIndex = Math.Max(0, currentpage * numberOfItemsOnOnepage - numberOfItemsOnOnepage);
            if (startIndex + numberOfItemsOnOnepage > filteredDesignerFolderitem.itemSource.Count)
            {
                endIndex = startIndex + (filteredDesignerFolderitem.itemSource.Count - startIndex) - 1;
            }
            else
            {
                endIndex = startIndex + numberOfItemsOnOnepage - 1;
            }
            List<DesignerFolderItem> PaginatedDesignerFolderitem = new List<DesignerFolderItem>();
            // With numberOfItemsOnOnepage left at 0, endIndex becomes -1, so the returned page is
            // empty whatever the number of matches.
            if (endIndex <= filteredDesignerFolderitem.itemSource.Count)
            {
                for (int j = startIndex; j <= endIndex; j++)
                {
                    PaginatedDesignerFolderitem.Add(filteredDesignerFolderitem.itemSource[j]);
                }
                filteredDesignerFolderitem.itemSource = PaginatedDesignerFolderitem;
            }
            filteredDesignerFolderitem.FolderId = folderid;
            filteredDesignerFolderitem.ComponentId = componentid;
            return View("_DesignerItemsView", filteredDesignerFolderitem);
        }

        /// <summary>
        /// Returns the stored preview of one element, sized by ImageResult to maxWidth and
        /// maxHeight, which default to the image's own width and height when omitted.
        /// </summary>
        public ActionResult ShowPreviewImage(string elementRegistrationID, int? maxWidth = null, int? maxHeight = null)
        {
            Image image = null;
            byte[] images = null;
            ConfigurationStorageServiceClient csc = new ConfigurationStorageServiceClient();
            AbstractUserContext userContext = ((Security.DecisionsIdentity)User.Identity).UserContext;
            // An empty id skips the service call, which leaves images null and sends the client to
            // the default image.
            if (!(String.IsNullOrEmpty(elementRegistrationID)))
            {
                images = csc.GetPreviewImage(userContext, elementRegistrationID);
            }
            if (images != null)
            {
                MemoryStream ms = new MemoryStream(images);
                // Bytes that GDI+ cannot read, an empty array included, make Image.FromStream
                // throw; the catch then returns null, which ASP.NET MVC runs as an empty result.
                try
                {
                    image = Image.FromStream(ms);
                    return new ImageResult(image, maxWidth ?? image.Width, maxHeight ?? image.Height);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            else
            {
                return Redirect(Url.Content("~/Content/Images/no-preview.png")); // Specify a default image
            }
        }

        /// <summary>
        /// Renders the thumbnail preview view with only the entity id, carried in ComponentId; no
        /// item data or image is loaded here.
        /// </summary>
        public ActionResult ShowPreview(string entityid)
        {
            DesignerFilteredModel filter = new DesignerFilteredModel();
            filter.ComponentId = entityid;
            return View("_DesignerItemThumbnailPreview", filter);
        }
    }
}
