/*
 * Serves the search features: renders the advanced search form, runs a filtered entity search
 * through the folder service and turns the hits into a report grid, and returns JSON autocomplete
 * suggestions. Suggestion requests are routed by their first character: a leading slash or
 * backslash means a folder path lookup, anything else a name search capped at ten hits with tags
 * fetched for each hit. Each action creates its own service client and reads the current user
 * context per call. Suggestion errors are caught and whatever list was built is returned as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Decisions.Web.Mvc.Host.Models.Search;
using TorveNor.ServiceLayer.Services.Folder;
using Decisions.Web.Mvc.Host.Models;
using Decisions.Web.Security;
using TorveNor.Design.Report;
using TorveNor.Design.Report.Service.Comunication;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.Tagging;

namespace Decisions.Web.Mvc.Host.Controllers
{
    public class SearchController : Controller
    {
        /// <summary>
        /// ChildActionOnly restricts this to rendering from inside another view; the form starts
        /// with hidden entities excluded.
        /// </summary>
        [ChildActionOnly]
        public ActionResult AdvancedSearch()
        {
            return View("_AdvancedSearch", new EntitySearchViewModel() { ExcludeHidden = true });
        }

        /// <summary>
        /// Parameters are bound from the request; folderType picks the folder scope and every other
        /// filter is forwarded to the service as received.
        /// </summary>
        public ActionResult SearchEntities(
            string textToSearch,
            string[] entityType,
            string[] tags,
            bool excludeHidden = false,
            bool searchDescription = false,
            DateTime? olderThan = null,
            DateTime? newerThan = null,
            bool createdByMe = false,
            bool lastUpdatedByMe = false,
            DateTime? updatedWithinDays = null,
            DateTime? notUpdatedWithinDays = null,
            string folderType = "0",
            string folderId = "0")
        {
            FolderServiceClient client = new FolderServiceClient();

            FolderSearchType? folderSearchType = null;
            string searchFolderId = null;
            // folderType "0" searches from folderId downward and "1" searches that folder only;
            // any other value leaves both folder id and search type null when calling the service.
            // Example: folderType "1" with folderId "abc" sends "abc" with ParentFolderOnly.
            if (folderType == "0")
            {
                searchFolderId = folderId;
                folderSearchType = FolderSearchType.StartingFromSelectedFolder;
            }
            if (folderType == "1")
            {
                searchFolderId = folderId;
                folderSearchType = FolderSearchType.ParentFolderOnly;
            }

            // A null search text becomes an empty string and a null entityType array becomes an
            // empty one, each name wrapped in an EntityTypeInfo; tags is passed through and may be
            // null.
            var entityHeaders = client.SearchEntities(UserContextHolder.GetCurrentUserContext(), textToSearch ?? string.Empty,
                (entityType ?? new string[0]).Select(t => new EntityTypeInfo() {EntityTypeName = t}).ToArray(),
                excludeHidden, searchDescription, olderThan, newerThan, createdByMe, lastUpdatedByMe, updatedWithinDays, notUpdatedWithinDays, tags, searchFolderId, folderSearchType);

            // Each hit becomes a pair of its folder id and a row with nine named values, one
            // action carrying the entity id and type name, and the description as preview text.
            // The "CreatedOn" value is read from CreatedOnDate.
            var reportRows = entityHeaders.Select(data => new Tuple<string, ReportRow>(data.FolderID, new ReportRow()
            {
                Data = new []
                {
                    new TorveNor.ServiceLayer.Services.ContextData.DataPair() {Name = "Id", OutputValue = data.Id},
                    new TorveNor.ServiceLayer.Services.ContextData.DataPair() {Name = "EntityName", OutputValue = data.EntityName},
                    new TorveNor.ServiceLayer.Services.ContextData.DataPair() {Name = "ModifiedBy", OutputValue = data.ModifiedBy},
                    new TorveNor.ServiceLayer.Services.ContextData.DataPair() {Name = "ModifiedDate", OutputValue = data.ModifiedDate},
                    new TorveNor.ServiceLayer.Services.ContextData.DataPair() {Name = "CreatedBy", OutputValue = data.CreatedBy},
                    new TorveNor.ServiceLayer.Services.ContextData.DataPair() {Name = "CreatedOn", OutputValue = data.CreatedOnDate},
                    new TorveNor.ServiceLayer.Services.ContextData.DataPair() {Name = "ShortTypeName", OutputValue = data.ShortTypeName},
                    new TorveNor.ServiceLayer.Services.ContextData.DataPair() {Name = "State", OutputValue = data.State},
                    new TorveNor.ServiceLayer.Services.ContextData.DataPair() {Name = "Hidden", OutputValue = data.Hidden},
                },
                EntityActions = new[]
                {
                    new EntityReportAction()
                    {
                        EntityID = data.Id,
                        EntityTypeName = data.TypeName
                    }
                },
                PreviewText = data.EntityDescription
            })).ToArray();

            // Grid columns come from the shared FolderData.Columns definition, not from the rows
            // built above.
            EntitySearchResultsViewModel model = new EntitySearchResultsViewModel()
            {
                Report = new DataGrid()
                {
                    Columns = FolderData.Columns,
                    Rows = reportRows
                }
            };
            return View(model);
        }


        public ActionResult GetSuggestions(string searchTerm)
        {
            // StartsWith is called directly, so a null searchTerm throws here. An empty string
            // does not start with a slash and goes to the name search.
            if (searchTerm.StartsWith("/") || searchTerm.StartsWith("\\"))
            {
                // Path
                return GetSuggestionsForPath(searchTerm);
            }
            else
            {
                // Name
                return GetSuggestionsForEntity(searchTerm);
            }
        }

        /// <summary>
        /// Every folder returned for the path becomes one suggestion. Any exception from the
        /// service is swallowed, and the list built so far is returned.
        /// </summary>
        public ActionResult GetSuggestionsForPath(string searchTerm)
        {
            List<EntitySearchSuggestionModel> list = new List<EntitySearchSuggestionModel>();
            FolderServiceClient client = new FolderServiceClient();

            try
            {
                list.AddRange(client.GetFoldersByPath(UserContextHolder.GetCurrentUserContext(), searchTerm)
                    .Select(f => new EntitySearchSuggestionModel(f)));
            }
            catch
            {
                // pass
            }

            // AllowGet is needed because MVC refuses to return JSON to a GET request without it.
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetSuggestionsForEntity(string searchTerm)
        {
            List<EntitySearchSuggestionModel> list = new List<EntitySearchSuggestionModel>();
            // A term made only of slashes or backslashes, or an empty one, splits into zero
            // pieces, so no service call is made and an empty list is returned. For example, "a/b"
            // gives two pieces and searches.
            if (searchTerm.Split(new[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries).Length > 0)
            {
                FolderServiceClient client = new FolderServiceClient();
                TaggingServiceClient taggingServiceClient = new TaggingServiceClient();
                try
                {
                    // Searches by text alone, with hidden entities excluded and descriptions
                    // included. Take(10) runs before the per-hit tag lookup, so there are at most
                    // ten tag service calls.
                    list.AddRange(
                        client
                            .SearchEntities(UserContextHolder.GetCurrentUserContext(), searchTerm, null, true, true, null, null, false, false, null, null, null, null, null).Take(10)
                            .Select(e => new EntitySearchSuggestionModel(e, taggingServiceClient.GetTags(UserContextHolder.GetCurrentUserContext(), e.Id, e.TypeName))));
                }
                catch
                {
                    // pass
                }
            }
            return Json(list, JsonRequestBehavior.AllowGet);
        }

    }
}
