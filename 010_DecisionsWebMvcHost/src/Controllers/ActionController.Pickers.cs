/*
 * Serves the server side of picker and editor widgets in a property grid: folder and entity
 * pickers, an approval chain editor, element registration trees, group and account pickers, a date
 * and time picker, theme selection, catalog reordering and bulk actions on several entities. Most
 * setters take an editing context id and a comma-separated path, split the path into segments and
 * write a DataPair named "value" at that node through ContextProviderServiceClient, under the
 * current user context. The approval chain editor works in order: GetApprovalChainEditorContextId
 * registers the chain read at the path and returns an id, then GetApprovalChainEditorLevel reads
 * from that id and SetApprovalChainEditorValue writes the registered chain back. Picker lists come
 * back as partial views, JSON, or HTML fragments of li elements that carry data-entityId
 * attributes.
 */
using System;
using System.Web;
using System.Web.Mvc;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Services.Groups;

using TorveNor.ServiceLayer.Services.Context;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.ContextData;
using Decisions.Web.Mvc.Host.Models;
using Decisions.Web.Mvc.Host.Models.PropertyGrid;
using TorveNor.Utilities.ObjectCreation.Composition;
using Decisions.Web.Security;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using TorveNor.ServiceLayer.Services.Approvals;
using System.Linq;
using System.Collections.Generic;
using TorveNor.ServiceLayer.Services.ServiceCatalog;


namespace Decisions.Web.Mvc.Host.Controllers
{
    public partial class ActionController : Controller
    {
        /// <summary>
        /// Builds a picker model fixed to one entity type, Account by its full type name, rooted at
        /// the folder id "Accounts Folder", and renders the shared entity picker partial with it.
        /// </summary>
        public ActionResult GetEntityPickerContentByEntityTypeNameandRootFolderForAccount()
        {
            var model = new Models.PropertyGrid.EntityPickerContentModel
             {
                 EntityTypeInfos = new EntityTypeInfo[] { new EntityTypeInfo()
                 {
                     EntityTypeName = typeof(Account).FullName
                 }},
                 RootFolderId = "Accounts Folder"
             };

            return PartialView("PropertyGrid/EntityPickerContent", model);
        }

        /// <summary>
        /// Stores the picked folder at the given path. Non-empty text is resolved as a folder path
        /// and that folder's FolderID is written. An empty string writes an empty string as the
        /// value.
        /// </summary>
        public ActionResult SetSelectedFolderValue(string editingContextId, string path, string selectedFolderText)
        {
            ContextProviderServiceClient contextProviderServiceClient = new ContextProviderServiceClient();
            FolderServiceClient folderServiceClient = new FolderServiceClient();
            // The path arrives as one comma-separated string, so "a,b,c" becomes three segments
            // that address the node inside the editing context.
            var pathStrings = path.Split(',');


            DataPair pair = new DataPair();

            if (selectedFolderText != string.Empty)
            {
                var selectedFolder = folderServiceClient.GetFolderByPath(UserContextHolder.GetCurrentUserContext(), selectedFolderText);

                pair.Name = "value";
                // The folder's id is written, not the path text the user saw.
                pair.OutputValue = selectedFolder.FolderID;
                contextProviderServiceClient.SetValue(UserContextHolder.GetCurrentUserContext(), editingContextId, pathStrings, pair);

            }
            else
            {
                pair.Name = "value";
                pair.OutputValue = string.Empty;
                contextProviderServiceClient.SetValue(UserContextHolder.GetCurrentUserContext(), editingContextId, pathStrings, pair);
            }

            return new EmptyResult();

        }
        /// <summary>
        /// Renders the approval chain editor view and passes the context id as its model.
        /// </summary>
        public ActionResult GetApprovalChainEditorView(string contextId)
        {
            return this.PartialView("~/Areas/HtmlPage/Views/Page/_ApprovalChainEditorView.cshtml",contextId);
        }
        /// <summary>
        /// Returns the index of the last level of the registered chain, as JSON, and allows GET.
        /// Three levels give 3 - 1 = 2. No levels, a null Levels list, or an id that does not
        /// resolve to an ApprovalChain all give 0.
        /// </summary>
        public JsonResult GetApprovalChainEditorLevel(string contextId)
        {
            var returnState = 0;
            var chain = DynamicObjectContextProvider.GetRegisteredObject(contextId) as ApprovalChain;
            if (chain != null)
            {
                if (chain.Levels != null)
                {
                    returnState = chain.Levels.Count();
                    // This guard keeps the result at 0 rather than -1 when the chain exists but
                    // has no levels.
                    if (returnState !=0)
                    {
                        returnState--;
                    }
                }
            }
            return Json(returnState,JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Writes the chain registered under contextId into the editing context at the path. An
        /// empty contextId writes an empty string instead.
        /// </summary>
        public ActionResult SetApprovalChainEditorValue(string editingContextId, string path, string contextId)
        {
            ContextProviderServiceClient contextProviderServiceClient = new ContextProviderServiceClient();
            var pathStrings = path.Split(',');

            DataPair pair = new DataPair();

            if (contextId != string.Empty)
            {
                var chain = DynamicObjectContextProvider.GetRegisteredObject(contextId);

                pair.Name = "value";
                // The as-cast writes null when the registered object is not an ApprovalChain.
                pair.OutputValue = chain as ApprovalChain;
                contextProviderServiceClient.SetValue(UserContextHolder.GetCurrentUserContext(), editingContextId, pathStrings, pair);

            }
            else
            {
                pair.Name = "value";
                pair.OutputValue = string.Empty;
                contextProviderServiceClient.SetValue(UserContextHolder.GetCurrentUserContext(), editingContextId, pathStrings, pair);
            }

            return new EmptyResult();

        }
        /// <summary>
        /// Starts an approval chain edit session. It reads the node at the path and takes its value
        /// if that is an ApprovalChain, or a new empty chain otherwise. It registers that object
        /// with DynamicObjectContextProvider and returns the new id as JSON over GET. Later calls
        /// pass this id back to read levels and to save.
        /// </summary>
        public JsonResult GetApprovalChainEditorContextId(string editingContextId, string path)
        {
            ContextProviderServiceClient contextProviderServiceClient = new ContextProviderServiceClient();

            var pathStrings = path.Split(',');

            var contextProviderNode = contextProviderServiceClient.GetPartialSnapshot(UserContextHolder.GetCurrentUserContext(), editingContextId, pathStrings);

            // A missing value or one of another type yields null from the as-cast, which triggers
            // the fallback below.
            var outputValue = contextProviderNode.Value.OutputValue as ApprovalChain;

            if (outputValue == null)
            {
                outputValue = new ApprovalChain();
            }

            string editorContextId = DynamicObjectContextProvider.RegisterDynamicObjectContext(outputValue, String.Empty);
            
            return Json(editorContextId, JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Splits the path, fetches a partial snapshot of that node, and wraps it in a
        /// ContextProviderNodeModel together with the editing context id and the path segments.
        /// </summary>
        private ContextProviderNodeModel GetContextProviderNodeModel(string pathString, string editorId)
        {
            var pathStrings = pathString.Split(',');

            ContextProviderServiceClient serviceClient = new ContextProviderServiceClient();
            ContextProviderNode contextProviderNode = serviceClient.GetPartialSnapshot(UserContextHolder.GetCurrentUserContext(), editorId, pathStrings);


            return new ContextProviderNodeModel()
            {
                EditingContextID = editorId,
                ContextProviderNode = contextProviderNode,
                Path = pathStrings
            };
        }

        /// <summary>
        /// Lists the current user's root folders for the folder picker. The callback name reaches
        /// the view through ViewData under "CallbackFolderPickerContent". A null result from the
        /// service renders an empty list.
        /// </summary>
        public ActionResult LoadFolderPickerContent(string callbackMethod)
        {
            ViewData["CallbackFolderPickerContent"] = callbackMethod;  //"CallbackFolderPickerContent"
            AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();
            FolderServiceClient folderServiceClient = new FolderServiceClient();
            FolderForTree[] rootFolders = folderServiceClient.GetMyRootFoldersForTree(userContext);
            FolderForTreeViewModel oFolder = null;
            List<FolderForTreeViewModel> folderViewModel = new List<FolderForTreeViewModel>();
            if (rootFolders != null)
            {
                foreach (FolderForTree folder in rootFolders)
                {
                    // Each entry gets a new FolderForTree that holds only the Folder and its
                    // HasSubFolders flag.
                    oFolder = new FolderForTreeViewModel()
                    {
                        FolderForTree = new FolderForTree()
                        {
                            Folder = folder.Folder,
                            HasSubFolders = folder.HasSubFolders,
                        }
                    };
                    folderViewModel.Add(oFolder);
                }
            }
            return PartialView("PropertyGrid/FolderPickerContent", folderViewModel);
        }

        /// <summary>
        /// Returns the tree node partial for one folder. An empty id, or a folder that GetByID does
        /// not find, returns null, which MVC sends as an empty response.
        /// </summary>
        public ActionResult GetFolderTreeView(string rootFolderId)
        {
            if (string.IsNullOrEmpty(rootFolderId))
                return null;

            FolderServiceClient folderServiceClient = new FolderServiceClient();
            Folder rootFolder = folderServiceClient.GetByID(UserContextHolder.GetCurrentUserContext(), rootFolderId);
            FolderForTreeViewModel folderViewModel = null;
            if (rootFolder != null)
            {
                folderViewModel = new FolderForTreeViewModel()
                {
                    FolderForTree = new FolderForTree()
                    {
                        Folder = rootFolder,
                        HasSubFolders = rootFolder.HasSubFolders,
                    }
                };
                return PartialView("DisplayTemplates/FolderForTreeViewModel", folderViewModel);
            }
            return null;
        }

        /// <summary>
        /// Searches folders with an Anywhere match. The JsonResult keeps MVC's default of denying
        /// GET, so this action responds only to non-GET requests.
        /// </summary>
        public ActionResult GetSearchFoldersResult(string searchString)
        {
            FolderServiceClient folderServiceClient = new FolderServiceClient();
            var results = folderServiceClient.Search(UserContextHolder.GetCurrentUserContext(), searchString, TorveNor.Data.ORMapper.QueryMatchType.Anywhere);
            return Json(results);
        }

        /// <summary>
        /// Gets the search result items for the Entity picker
        /// </summary>
        /// <param name="searchString"></param>
        public ActionResult GetSearchEntityResult(Models.PropertyGrid.EntityPickerContentModel model, string searchString)
        {
            // When element types are given they take precedence and configurations are searched.
            // Otherwise entities of the listed types are searched with rootFolderId and
            // FolderSearchType.Starting.
            ElementType[] elementTypes = model.ElementTypes;
            EntityTypeInfo[] entityTypes = model.EntityTypeInfos;
            string rootFolderId = model.RootFolderId;

            var commonActionServiceClient = new TorveNor.ServiceLayer.Actions.Common.CommonActionServiceClient();
            object[] results = null;
            if (elementTypes != null && elementTypes.Length > 0)
            {
                results = commonActionServiceClient.SearchConfigurations(UserContextHolder.GetCurrentUserContext(), searchString, elementTypes);
            }
            else
            {
                results = commonActionServiceClient.SearchEntities(UserContextHolder.GetCurrentUserContext(), searchString, entityTypes, true, false, null, null, false, false, null, null, null, rootFolderId, FolderSearchType.Starting);
            }
            // Each hit becomes an li whose text is the HTML-encoded name and whose data-entityId
            // is the HTML-encoded id. No hits, or a null result, return null.
            if (results != null && results.Length > 0)
            {
                string output = string.Empty;
                foreach (TorveNor.Data.ORMapper.EntityHeaderData result in (results as TorveNor.Data.ORMapper.EntityHeaderData[]))
                {
                    output += string.Format("<li data-entityId='{1}'>{0}</li>", HttpUtility.HtmlEncode(result.EntityName), HttpUtility.HtmlEncode(result.Id));
                }

                return Content(output);
            }
            return null;
        }

        /// <summary>
        /// Resolves each comma-separated group name to a Group and passes the list, with
        /// actionUniqueName and entityId, to the common action service. A blank string sends an
        /// empty array. Names are not trimmed, so "a, b" looks up "a" and " b".
        /// </summary>
        public ActionResult PickGroups(string actionUniqueName, string entityId, string getAllListGroups)
        {
            GroupServiceClient groupServiceClient = new GroupServiceClient();
            List<Group> list = new List<Group>();
            List<string> groupNames = new List<string>();
            if (!string.IsNullOrWhiteSpace(getAllListGroups))
                groupNames = getAllListGroups.Split(',').ToList();
            foreach (string item in groupNames)
            {
                Group group = groupServiceClient.GetByGroupName(UserContextHolder.GetCurrentUserContext(), item);
                list.Add(group);

            }
            CommonActionService.PickGroups(UserContextHolder.GetCurrentUserContext(), actionUniqueName, entityId, list.ToArray());
            return new EmptyResult();

        }
        /// <summary>
        /// Bulk form of PickGroups. entityInfo is a JSON array that is deserialized into
        /// EntityAction items, and the one resolved group list goes with all of them in a single
        /// service call.
        /// </summary>
        public ActionResult MultiPickGroups(string entityInfo, string getAllListGroups)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            GroupServiceClient groupServiceClient = new GroupServiceClient();
            EntityAction[] entities = serializer.Deserialize<EntityAction[]>(entityInfo);

            List<Group> list = new List<Group>();
            string[] groups = string.IsNullOrWhiteSpace(getAllListGroups) ? new string[0] : getAllListGroups.Split(',');
            foreach (string g in groups)
            {
                Group group = groupServiceClient.GetByGroupName(UserContextHolder.GetCurrentUserContext(), g);
                list.Add(group);

            }
            CommonActionService.MultiPickGroups(UserContextHolder.GetCurrentUserContext(), entities, list.ToArray());
            return new EmptyResult();

        }
        /// <summary>
        /// Works like PickGroups but for accounts: each comma-separated entry is looked up by email
        /// address.
        /// </summary>
        public ActionResult PickAccounts(string actionUniqueName, string entityId, string getAllListAccounts)
        {
            AccountServiceClient accountServiceClient = new AccountServiceClient();
            List<Account> list = new List<Account>();
            List<string> accountEmails = new List<string>();
            if (!string.IsNullOrWhiteSpace(getAllListAccounts))
                accountEmails = getAllListAccounts.Split(',').ToList();
            foreach (string item in accountEmails)
            {
                Account account = accountServiceClient.GetByEmail(UserContextHolder.GetCurrentUserContext(), item);
                list.Add(account);
            }
            CommonActionService.PickAccounts(UserContextHolder.GetCurrentUserContext(), actionUniqueName, entityId, list.ToArray());
            return new EmptyResult();

        }
        /// <summary>
        /// An explicit folderId overrides the model's root folder. "Favorites", "Recent" and null
        /// skip the service call and return null. Otherwise up to 200 items are fetched: element
        /// registrations when element types are set, plain entities otherwise.
        /// </summary>
        public ActionResult LoadEntities(Models.PropertyGrid.EntityPickerContentModel model, string folderId)
        {
            var rootFolderId = string.IsNullOrEmpty(folderId) ? model.RootFolderId : folderId;
            EntityTypeInfo[] entityTypes = model.EntityTypeInfos;
            ElementType[] elementTypes = model.ElementTypes;

            EntitySearchReturn result = null;
            if (rootFolderId != "Favorites" && rootFolderId != "Recent" && rootFolderId != null)
            {
                var commonActionServiceClient = new TorveNor.ServiceLayer.Actions.Common.CommonActionServiceClient();

                if (elementTypes != null && elementTypes.Length > 0)
                    result = commonActionServiceClient.GetElementRegistrationEntitiesForFolder(UserContextHolder.GetCurrentUserContext(), rootFolderId, entityTypes, elementTypes, 200);
                else
                    result = commonActionServiceClient.GetEntitiesForFolder(UserContextHolder.GetCurrentUserContext(), rootFolderId, entityTypes, 200);
            }

            String output = string.Empty;
            if (result != null  )
            {
                // Items are sorted by Name, then emitted as li elements with an encoded name and
                // data-entityId, the same format GetSearchEntityResult returns.
                var orderedResultList = result.EntityIdentifiers.OrderBy(entity => entity.Name);

                foreach (EntityIdentifier entity in orderedResultList)
                {
                    output += string.Format("<li data-entityId='{1}'>{0}</li>", HttpUtility.HtmlEncode(entity.Name), HttpUtility.HtmlEncode(entity.Id));
                }

                return Content(output);

            }

            return null;
        }
        /// <summary>
        /// Hands every argument to the full DateAndTimePicker view through ViewData. Keys differ
        /// from parameter names: id is stored as "DateAndTimeEditorInstanceId" and
        /// LoadReportRTEOpenClose as "LoadReportRTEOpenCloseDTP", so the view must read these exact
        /// keys.
        /// </summary>
        public ActionResult DateAndTimePicker(string name, string id, string timePickerDisplay, string path, string editingContextid, string LoadReportRTEOpenClose, string ShowRTEFilter)
        {
            ViewData["DateAndTimeEditorInstanceId"] = id;
            ViewData["name"] = name;
            ViewData["timePickerDisplay"] = timePickerDisplay;
            ViewData["Path"] = path;
            ViewData["EditingContextID"] = editingContextid;
            ViewData["LoadReportRTEOpenCloseDTP"] = LoadReportRTEOpenClose;
            ViewData["ShowRTEFilterDTP"] = ShowRTEFilter;
            return View("PropertyGrid/DateAndTimePicker");
        }
        /// <summary>
        /// Builds the top level of the element registration tree across all of the user's root
        /// folders. The node's editor configuration supplies the filter. Index 0 must hold the
        /// ElementType array and index 1 the IntersectFilter, or the casts throw.
        /// </summary>
        public ActionResult LoadElementRegistrationPickerTree(string editingContextId, string path)
        {
            ElementForTree rootElement = new ElementForTree();
            List<ElementForTree> elementForTreeList = new List<ElementForTree>();
            List<string> folderIdList = new List<string>();
            var userContext = UserContextHolder.GetCurrentUserContext();
            var pathStrings = path.Split(',');
            ContextProviderServiceClient serviceClient = new ContextProviderServiceClient();
            ContextProviderNode contextProviderNode = serviceClient.GetPartialSnapshot(UserContextHolder.GetCurrentUserContext(), editingContextId, pathStrings);
            FolderServiceClient folderServiceClient = new FolderServiceClient();
            Folder[] rootFolders = folderServiceClient.GetMyRootFolders(userContext);

            foreach (Folder folder in rootFolders)
            {
                folderIdList.Add(folder.FolderID);
            }

            ContextProviderNodeModel contextProviderNodeModel = new ContextProviderNodeModel()
            {
                EditingContextID = editingContextId,
                ContextProviderNode = contextProviderNode,
                Path = pathStrings
            };

            var configurationStorageClient = new ConfigurationStorageServiceClient();
            ElementType[] types = (ElementType[])contextProviderNodeModel.ContextProviderNode.EditorConfigurationValues[0].OutputValue;
            IntersectFilter filter = (IntersectFilter)contextProviderNodeModel.ContextProviderNode.EditorConfigurationValues[1].OutputValue;
            var elementResults = configurationStorageClient.GetElementsForTree(userContext, folderIdList.ToArray(), false, true, types, filter);


            // With no results, a single placeholder element named "Root" is shown. Otherwise
            // top-level elements without children are dropped, so an element with two children
            // stays and one with none does not.
            if (elementResults.Length == 0)
            {
                rootElement.Name = "Root"; 
                elementForTreeList.Add(rootElement);

            }
            else
            {
                foreach (ElementForTree childElement in elementResults)
                {                    
                    if (childElement.Children.Length > 0)
                        elementForTreeList.Add(childElement);
                }
            }
            return PartialView("PropertyGrid/ElementRegistrationPickerContent", elementForTreeList.ToArray());
        }

        /// <summary>
        /// Loads the children under one folder for tree expansion. It reuses the same two editor
        /// configuration values as the root loader. Like the other JsonResults here that lack
        /// AllowGet, it needs a non-GET request.
        /// </summary>
        public ActionResult LoadSubElementRegistrationPickerTree(string editingContextId, string path, string folderId)
        {
            List<ElementForTree> elementForTreeList = new List<ElementForTree>();
            var userContext = UserContextHolder.GetCurrentUserContext();
            var pathStrings = path.Split(',');
            ContextProviderServiceClient serviceClient = new ContextProviderServiceClient();
            ContextProviderNode contextProviderNode = serviceClient.GetPartialSnapshot(UserContextHolder.GetCurrentUserContext(), editingContextId, pathStrings);

            ContextProviderNodeModel contextProviderNodeModel = new ContextProviderNodeModel();
            contextProviderNodeModel.EditingContextID = editingContextId;
            contextProviderNodeModel.ContextProviderNode = contextProviderNode;
            contextProviderNodeModel.Path = pathStrings;

            var configurationStorageClient = new ConfigurationStorageServiceClient();
            ElementType[] types = (ElementType[])contextProviderNodeModel.ContextProviderNode.EditorConfigurationValues[0].OutputValue;
            IntersectFilter filter = (IntersectFilter)contextProviderNodeModel.ContextProviderNode.EditorConfigurationValues[1].OutputValue;
            var elementResults = configurationStorageClient.GetSubElementsForTree(userContext,folderId, true, types, filter);
           
            return Json(elementResults);
        }

        /// <summary>
        /// Writes the chosen entity id as the value at the path. Any exception from the split or
        /// from the service is caught and dropped, and the empty response is returned either way.
        /// </summary>
        public ActionResult SetElementRegistrationPickerValue(string editingContextId, string entityId, string path)
        {
            try
            {
                var pathStrings = path.Split(',');
                ContextProviderServiceClient contextProviderServiceClient = new ContextProviderServiceClient();
                DataPair pair = new DataPair();

                pair.Name = "value";
                pair.OutputValue = entityId;
                contextProviderServiceClient.SetValue(UserContextHolder.GetCurrentUserContext(), editingContextId, pathStrings, pair);

            }
            catch (System.Exception)
            {

            }

            return new EmptyResult();
        }

        /// <summary>
        /// Looks up the theme id by name and sets that theme as the default for the current user
        /// context. Exceptions are caught and dropped, and the empty response is returned either
        /// way.
        /// </summary>
        public ActionResult UpdateThemeValue(string editingContextId, string path, string themeName)
        {

            try
            {
                AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();
                var themeClient = new TorveNor.ServiceLayer.Services.Theme.ThemeServiceClient();
                var id = themeClient.GetThemeIdByName(userContext, themeName);
                themeClient.SetDefaultTheme(userContext, id);
            }
            catch (System.Exception)
            {
            }
            return new EmptyResult();
        }
        /// <summary>
        /// Reorders catalog items. keys is a '|'-separated list, and each item's position in it
        /// becomes its CatalogItemOrder, so "x|y|z" sets x to 0, y to 1 and z to 2. Items are saved
        /// one by one, so a failure partway leaves the earlier ones saved. The catalog partial is
        /// then rendered with the items in their new order, in row display.
        /// </summary>
        public ActionResult ReorderItems(
         string entityId,
         string folderId,
         string componentId,
         string keys
         )
        {
            List<ServiceCatalogItem> orderItems = new List<ServiceCatalogItem>();
            AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();
            // A null keys string skips the loop and renders an empty list.
            string[] itemKeys = keys?.Split('|');
            if (itemKeys != null)
            {
                var svc = new ServiceCatalogServiceClient();
                      
                for (var i = 0; i < itemKeys.Length; i++)
                {
                    var itemData = new ReorderItemKeyValuePair { Key = itemKeys[i].Split('|')[0] };
                    var catalogItem = svc.GetByID(userContext, itemData.Key);
                    catalogItem.CatalogItemOrder = i;
                    orderItems.Add(catalogItem);
                    svc.Save(userContext, catalogItem);
                }
            }
            ViewData["folderId"] = folderId;
            ViewData["componentId"] = componentId;
            ViewData["styleToDisplay"] = "RowDisplay";
            return View("~/Areas/HtmlPage/Views/Page/_PartialServiceCatalogView.cshtml", orderItems.ToArray());
        }
        /// <summary>
        /// Throws ArgumentNullException when either argument is null or empty. entityInfo is a JSON
        /// array of EntityAction items, which goes to the service together with the selected entity
        /// id.
        /// </summary>
        public ActionResult SelectEntitiesAction(string entityInfo, string selectedEntityId)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            if (string.IsNullOrEmpty(entityInfo))
            {
                throw new ArgumentNullException("entityInfo");
            }
            if (string.IsNullOrEmpty(selectedEntityId))
            {
                throw new ArgumentNullException("selectedEntityId");
            }
            EntityAction[] entities = serializer.Deserialize<EntityAction[]>(entityInfo);
            CommonActionService.SelectEntitiesAction(UserContextHolder.GetCurrentUserContext(), entities, selectedEntityId);
            return new EmptyResult();
        }

        /// <summary>
        /// The checks run on the raw values before URL decoding, so "%20" passes the empty check
        /// yet decodes to a single space, and '+' also decodes to a space. Both decoded texts
        /// travel with the deserialized entities in one TitleAndDescription.
        /// </summary>
        public ActionResult ProcessMultiTitleAndDescriptionAction(string entityInfo, string title, string description)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            TitleAndDescription data = new TitleAndDescription();
            if (string.IsNullOrEmpty(entityInfo))
            {
                throw new ArgumentNullException("entityInfo");
            }
            if (string.IsNullOrEmpty(title))
            {
                throw new ArgumentNullException("title");
            }
            if (string.IsNullOrEmpty(description))
            {
                throw new ArgumentNullException("description");
            }
            data.Title = HttpUtility.UrlDecode(title);
            data.Description = HttpUtility.UrlDecode(description);
            EntityAction[] entities = serializer.Deserialize<EntityAction[]>(entityInfo);
            CommonActionService.ProcessMultiTitleAndDescriptionAction(UserContextHolder.GetCurrentUserContext(), entities, data);
            return new EmptyResult();
        }

        /// <summary>
        /// Requires a non-empty entity list and answer, then passes the answer and the deserialized
        /// entities to the service in one call.
        /// </summary>
        public ActionResult ProcessMultiTextAction(string entityInfo, string answer)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            if (string.IsNullOrEmpty(entityInfo))
            {
                throw new ArgumentNullException("entityInfo");
            }
            if (string.IsNullOrEmpty(answer))
            {
                throw new ArgumentNullException("answer");
            }
            EntityAction[] entities = serializer.Deserialize<EntityAction[]>(entityInfo);
            CommonActionService.ProcessMultiTextAction(UserContextHolder.GetCurrentUserContext(), entities, answer);
            return new EmptyResult();
        }
        /// <summary>
        /// Follows the same checks: both values must be non-empty. The folder id and the
        /// deserialized entities go to MultiPickFolder in a single call.
        /// </summary>
        public ActionResult MultiPickFolder(string entityInfo, string folderId)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            if (string.IsNullOrEmpty(entityInfo))
            {
                throw new ArgumentNullException("entityInfo");
            }
            if (string.IsNullOrEmpty(folderId))
            {
                throw new ArgumentNullException("folderId");
            }
            EntityAction[] entities = serializer.Deserialize<EntityAction[]>(entityInfo);
            CommonActionService.MultiPickFolder(UserContextHolder.GetCurrentUserContext(), entities, folderId);
            return new EmptyResult();
        }
    }
}
