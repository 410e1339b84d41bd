/*
 * Handles the editing, file and picker requests of an MVC controller that work on object editors
 * held by a context-provider service. The editor views register a value with
 * FormEditServiceClient, register an editor for it, and render a snapshot as the PropertyGridView
 * or ArrayEditor partial. The setter actions turn posted text into a typed value and write it at a
 * comma-separated path with ContextProviderServiceClient.SetValue, always as a DataPair named
 * "value". The file actions check their arguments, fetch the uploaded file through
 * ActionUploadFileHelper under the action's unique id, and pass it to CommonActionService.
 * UploadFile stores a file under that id for these actions to read back.
 */
using TorveNor.ServiceLayer.Services.Groups;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using TorveNor;
using TorveNor.Data.DataTypes;
using TorveNor.Design;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Design.Form;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Actions.Context;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Services.Approvals;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Services.FileReference;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.Utilities;
using Decisions.Web.Mvc.Host.Models.PropertyGrid;
using Decisions.Web.Mvc.Host.Utilities;
using Decisions.Web.Security;
using System.Web.Script.Serialization;

namespace Decisions.Web.Mvc.Host.Controllers
{
    public partial class ActionController : Controller
    {
        /// <summary>
        /// Opens a property grid for a new data grid row. editingContextId is a comma-separated
        /// pair of registered-object ids, with spaces stripped before splitting; the first must
        /// resolve to the grid's object array, whose element type decides the row type.
        /// </summary>
        public ActionResult AddDataGridWithValues(string editingContextId, string callbackOfAdvancedDialog)
        {
            var contextArray = editingContextId.Replace(" ", "").Split(',');
            dynamic registeredObject = DynamicObjectContextProvider.GetRegisteredObject(contextArray[0]);
            var context = DynamicObjectContextProvider.GetRegisteredObject(contextArray[1]);
            object newItem = null;
            if (registeredObject != null)
            {
                object[] arr = (object[]) registeredObject;
                // The element type of the runtime array is cast to DecisionsNativeType, which
                // gives the row type's name and full name.
                DecisionsNativeType decisionsNativeType = (DecisionsNativeType) arr.GetType().GetElementType();
                // An object[] element type carries no row type, so the type kept in TempData is
                // used instead. Assigning it back keeps it in TempData for the next row request.
                if (decisionsNativeType.FullName.Equals("System.Object"))
                {
                    decisionsNativeType = (DecisionsNativeType) TempData["TypeObj"];
                    TempData["TypeObj"] = decisionsNativeType;
                }
                Type type = TypeUtilities.FindTypeByFullName(decisionsNativeType.FullName, true);
                // Types that DataPair knows are built directly with their default constructor. Any
                // other type becomes a DynamicObject whose defined type takes its DefinitionId
                // from the native type's full name.
                if (DataPair.GetKnownTypes().Contains(type))
                    newItem = Activator.CreateInstance(type);
                else
                    newItem = new DynamicObject()
                    {
                        Type = new DecisionsDefinedType() {Name = decisionsNativeType.Name, DefinitionId = decisionsNativeType.FullName}
                    };
            }
            var formEditService = new FormEditServiceClient();
            var ctxProvider = new ContextProviderServiceClient();
            var userContext = UserContextHolder.GetCurrentUserContext();
            // When no array was registered, newItem is still null here and a null Input value is
            // registered.
            var editObjectContextId = formEditService.GetEditObjectContext(userContext,
                new DataPair() {Name = "Input", OutputValue = newItem});
            var ctxId = ctxProvider.RegisterEditor(userContext, editObjectContextId);
            var contextProvider = new ReflectionContextProvider(newItem);
            var snapshot = ctxProvider.GetSnapshot(userContext, ctxId);
            // Validation issues are cleared two levels down so a blank new row opens without error
            // markers.
            foreach (var childNode in snapshot.Children)
            foreach (var grandchild in  childNode.Children)
                grandchild.ValidationIssues = null;
            var model = new ContextProviderNodeModel();
            model.EditingContextID = ctxId;
            model.ContextProviderNode = snapshot;
            ViewData["CallbackOfAdvancedDialog"] = callbackOfAdvancedDialog;
            // Marks the grid as a row editor for the view; the callback tells the dialog what to
            // run when it closes.
            ViewBag.IsDataGridRowEditor = "1";
            ViewBag.IsMobileRequest = isMobileRequest;
            return PartialView("PropertyGrid/PropertyGridView", model);
        }

        /// <summary>
        /// Opens a property grid on one level of an approval chain. approvalControlLevel is a
        /// zero-based index into Levels, so "0" edits the first level, and text that is not an
        /// integer makes Int32.Parse throw.
        /// </summary>
        public ActionResult GetApprovalAdvancedPopupView(string contextId, string approvalControlLevel,string callbackOfAdvancedDialog)
        {
            ViewData["contextId"] = contextId;
            ViewData["approvalControlLevel"] = approvalControlLevel;
            var approvalChain = DynamicObjectContextProvider.GetRegisteredObject(contextId.ToString()) as ApprovalChain;
            var approvalData = approvalChain.Levels[Int32.Parse(approvalControlLevel)];
            var ctxProvider = new ContextProviderServiceClient();
            var userContext = UserContextHolder.GetCurrentUserContext();
            
            var formEditService = new FormEditServiceClient();
            // The level object itself is registered for editing, so changes made in the grid apply
            // to that level inside the registered chain.
            var editObjectContextId = formEditService.GetEditObjectContext(userContext, new DataPair() {Name = "Input", OutputValue = approvalData});
            var ctxId = ctxProvider.RegisterEditor(userContext, editObjectContextId);
            var contextProvider = new ReflectionContextProvider(approvalData);
            var snapshot = ctxProvider.GetSnapshot(userContext, ctxId);
            var model = new ContextProviderNodeModel();
            model.ContextProviderNode = snapshot;
            model.EditingContextID = ctxId;
            ViewData["CallbackOfAdvancedDialog"] = callbackOfAdvancedDialog;
            ViewBag.IsMobileRequest = isMobileRequest;
            return PartialView("PropertyGrid/PropertyGridView", model);
        }

        /// <summary>
        /// Renders one node of an editor as an array editor. pathString is split on commas into the
        /// node path, so "Items,0" addresses element 0 of Items; the path is kept on the model for
        /// later calls.
        /// </summary>
        public ActionResult GetPropertyNode(string editorId, string pathString)
        {
            var path = pathString.Split(',');
            var ctxProvider = new ContextProviderServiceClient();
            var contextProviderNode = ctxProvider.GetPartialSnapshot(UserContextHolder.GetCurrentUserContext(), editorId, path);
            var model = new ContextProviderNodeModel();

            model.EditingContextID = editorId;
            model.ContextProviderNode = contextProviderNode;
            model.Path = path;

            return PartialView("PropertyGrid/ArrayEditor", model);
        }

        /// <summary>
        /// Runs an action that takes a title, a description and a file on one entity. The entity
        /// id, action name and title must be non-empty or an ArgumentNullException is thrown before
        /// any work is done.
        /// </summary>
        public ActionResult ProcessTitleDescriptionAndFileAction(string entityId, string ActionUniqueName,
            string title, string description, string base64EncodedFile)
        {
            if (string.IsNullOrEmpty(entityId))
                throw new ArgumentNullException("entityId");
            if (string.IsNullOrEmpty(ActionUniqueName))
                throw new ArgumentNullException("actionUniqueId");
            if (string.IsNullOrEmpty(title))
                throw new ArgumentNullException("title");

            // The posted description arrives HTML-encoded; decoding turns "&lt;b&gt;" back into
            // "<b>" before it is wrapped.
            if (!String.IsNullOrEmpty(description))
                description = HttpUtility.HtmlDecode(description);
            // The description is wrapped as a full HTML document with Arial 12px body text. A null
            // or empty description gives an empty body, because string.Format writes null as an
            // empty string.
            description = string.Format("<html><head></head><body style=\"font-family: 'Arial'; font-size: 12px\">{0}</body></html>", description);

            var titleDescriptionAndFile = new TitleDescriptionAndFile
            {
                Title = title,
                Description = description,
                File = ActionUploadFileHelper.GetUploadedFile(ActionUniqueName, base64EncodedFile)
            };

            CommonActionService.ProcessTitleDescriptionAndFileAction(UserContextHolder.GetCurrentUserContext(), ActionUniqueName, entityId, titleDescriptionAndFile);
            return new EmptyResult();
        }

        /// <summary>
        /// Runs the title, description and file action on several entities at once. entityInfo is a
        /// JSON array of EntityAction objects, and the title is required as in the single-entity
        /// version.
        /// </summary>
        public ActionResult ProcessMultiTitleDescriptionAndFileAction(string entityInfo,
            string title, string description, string base64EncodedFile)
        {
            if (string.IsNullOrEmpty(entityInfo))
                throw new ArgumentNullException("entityInfo");
            if (string.IsNullOrEmpty(title))
                throw new ArgumentNullException("title");

            if (!String.IsNullOrEmpty(description))
                description = HttpUtility.HtmlDecode(description);
            description = string.Format("<html><head></head><body style=\"font-family: 'Arial'; font-size: 12px\">{0}</body></html>", description);

            var serializer = new JavaScriptSerializer();
            // The array must have at least one entry, since the file is fetched with the first
            // entry's action name and that one file is sent for every entity.
            var entityAction = serializer.Deserialize<EntityAction[]>(entityInfo);


            var titleDescriptionAndFile = new TitleDescriptionAndFile
            {
                Title = title,
                Description = description,
                File = ActionUploadFileHelper.GetUploadedFile(entityAction[0].ActionUniqueName, base64EncodedFile)
            };

            CommonActionService.ProcessMultiTitleDescriptionAndFileAction(UserContextHolder.GetCurrentUserContext(), entityAction, titleDescriptionAndFile);
            return new EmptyResult();
        }

        /// <summary>
        /// Runs an action that takes only a file on one entity. The entity id and action id are
        /// required, and the file is fetched under the action id.
        /// </summary>
        public ActionResult ProcessFileAction(string entityId, string actionUniqueId, string base64EncodedFile)
        {
            if (string.IsNullOrEmpty(entityId))
                throw new ArgumentNullException("entityId");
            if (string.IsNullOrEmpty(actionUniqueId))
                throw new ArgumentNullException("actionUniqueId");

            var fileData = ActionUploadFileHelper.GetUploadedFile(actionUniqueId, base64EncodedFile);

            CommonActionService.ProcessFileAction(UserContextHolder.GetCurrentUserContext(), actionUniqueId, entityId, fileData);

            return new EmptyResult();
        }

        /// <summary>
        /// Returns the file an action yields for an entity. A file reference is read from the file
        /// reference service in pieces; otherwise the action's inline file data is sent; with
        /// neither, null is returned.
        /// </summary>
        public FileContentResult ProcessDownloadFileAction(string actionUniqueId, string entityId)
        {
            var fileReference = CommonActionService.ProcessDownloadFileActionForFileReference(UserContextHolder.GetCurrentUserContext(), actionUniqueId, entityId);
            if (fileReference != null)
            {

                // Pieces are read at most 50,000 bytes at a time. For a 120,000-byte file the loop
                // reads 50,000 at offset 0, 50,000 at 50,000, then shrinks the piece to the 20,000
                // left at 100,000 and stops when nothing remains.
                int chunkSize = 50000; // 50k at a time
                int position = 0;
                int remainingData = fileReference.Size;

                // For a file smaller than one piece, the piece size becomes the file size, so it
                // is read in one call. A zero-size file makes the piece size 0 and the loop never
                // runs, giving an empty download.
                if (chunkSize > fileReference.Size)
                    chunkSize = fileReference.Size;

                var fileBytes = new List<byte>();
                for (int i = position; i < fileReference.Size; i += chunkSize)
                {
                    if (remainingData < chunkSize)
                        chunkSize = remainingData;

                    var data = FileReferenceService.GetData(UserContextHolder.GetCurrentUserContext(), fileReference, i, chunkSize);
                    if (data != null)
                        fileBytes.AddRange(data.Contents);
                    remainingData -= chunkSize;
                    if (remainingData <= 0)
                        break;
                }

                return File(fileBytes.ToArray(), "application/binary", fileReference.FileName);
            }
            else
            {
                var fileData = CommonActionService.ProcessDownloadFileAction(UserContextHolder.GetCurrentUserContext(), actionUniqueId, entityId);
                if (fileData != null)
                    return File(fileData.Contents.ToArray(), "application/binary", fileData.FileName);
                else
                {
                    return null;
                }
            }
		}

        /// <summary>
        /// Stores an uploaded file for a later action call under its unique id. The request must
        /// carry a "qqfile" value and a body stream, or an exception is thrown.
        /// </summary>
        public ActionResult UploadFile(string actionUniqueId)
        {
            if (Request["qqfile"] == null || Request.InputStream == null)
                throw new Exception("No file to upload");

            ActionUploadFileHelper.Upload(actionUniqueId, Request["qqfile"], Request.InputStream);
            return new EmptyResult();
        }

        /// <summary>
        /// Takes an uploaded file as the value of a byte-array editor field. It needs the same
        /// "qqfile" value as UploadFile and returns the stored bytes to the caller.
        /// </summary>
        public Byte[] FileContentPicker(string actionUniqueId, string editingContextId, string path)
        {
            if (Request["qqfile"] == null || Request.InputStream == null)
                throw new Exception("No file to upload");

            Stream stream = Request.InputStream;
            using (MemoryStream ms = new MemoryStream())
            {
                // The whole request body is copied into memory first, so the bytes that are stored
                // and the bytes returned are the same.
                stream.CopyTo(ms);
                var pathStringArray = path.Split(',');
                var ctxProvider = new ContextProviderServiceClient();
                DataPair pair = new DataPair();
                pair.Name = "value";
                pair.OutputValue = ms.ToArray();
                ctxProvider.SetValue(UserContextHolder.GetCurrentUserContext(), editingContextId, pathStringArray,pair);
                return ms.ToArray();
            }

        }

        /// <summary>
        /// Sets a string-array field from multi-line text, one element per line, so "a\nb" becomes
        /// ["a", "b"]. Any exception from splitting or storing is discarded, and an empty result is
        /// returned either way.
        /// </summary>
        public ActionResult SetTextArrayValue(string editingContextId, string path, string stringArrayText)
        {
            try
            {
                var ctxProvider = new ContextProviderServiceClient();
                var stringArrayString = stringArrayText.Split('\n');
                var pathStringArray = path.Split(',');
                DataPair pair = new DataPair();
                pair.Name = "value";
                pair.OutputValue = (stringArrayString);
                ctxProvider.SetValue(UserContextHolder.GetCurrentUserContext(), editingContextId, pathStringArray,
                    pair);
            }
            catch (Exception e)
            {

            }
            return new EmptyResult();
        }

        /// <summary>
        /// Writes the posted group names as the field's new array value, in their posted order,
        /// replacing the whole list at the path.
        /// </summary>
        public ActionResult AddGroupNameToList(string editingContextId, string path, String[] groupListBoxText)
        {
            var ctxProvider = new ContextProviderServiceClient();
            var pathStringArray = path.Split(',');
            var addGroupNameToList = new List<string>();
            foreach (var group in groupListBoxText)
            {
                addGroupNameToList.Add(group);
            }
            DataPair pair = new DataPair();
            pair.Name = "value";
            pair.OutputValue =(addGroupNameToList.ToArray());
            ctxProvider.SetValue(UserContextHolder.GetCurrentUserContext(), editingContextId, pathStringArray, pair);
            return new EmptyResult();
        }

        /// <summary>
        /// Sets a keyboard shortcut field from the editor's text. Any text is taken as the key
        /// name, except the exact strings "Shift +", "Control +" and "Alt +".
        /// </summary>
        public ActionResult SetShortcutValue(string editingContextId, string path, string shortcutEditorText)
        {
            try
            {
                ShortcutInfo shortcutInfo = new ShortcutInfo();
                shortcutInfo.KeyName = shortcutEditorText;
                // Each of the exact strings sets only its modifier flag and leaves the key name
                // empty, so "Shift + A" stays a plain key name. Only one of the three checks can
                // match.
                if (shortcutEditorText == "Shift +")
                {
                    shortcutInfo.Shift = true;
                    shortcutInfo.KeyName = "";
                }
                if (shortcutEditorText == "Control +")
                {
                    shortcutInfo.Control = true;
                    shortcutInfo.KeyName = "";
                }
                if (shortcutEditorText == "Alt +")
                {
                    shortcutInfo.Alt = true;
                    shortcutInfo.KeyName = "";
                }

                var ctxProvider = new ContextProviderServiceClient();
                var pathStringArray = path.Split(',');
                DataPair pair = new DataPair();
                pair.Name = "value";
                pair.OutputValue = (shortcutInfo);
                ctxProvider.SetValue(UserContextHolder.GetCurrentUserContext(), editingContextId, pathStringArray,
                    pair);
            }
            catch (Exception e)
            {

            }
            return new EmptyResult();
        }        

        /// <summary>
        /// Writes back the names left in the list box after a removal. A null list writes an empty
        /// array, which clears the field.
        /// </summary>
        public ActionResult RemoveGroupNameFromList(string editingContextId, string path, String[] listBoxText)
        {
            try
            {
                var ctxProvider = new ContextProviderServiceClient();
                var pathStringArray = path.Split(',');
                var removeGroupFromList = new List<string>();
                if (listBoxText != null)
                {
                    foreach (var group in listBoxText)
                    {
                        removeGroupFromList.Add(group);
                    }
                }
                else
                {
                    removeGroupFromList.Clear();
                }
                DataPair pair = new DataPair();
                pair.Name = "value";
                pair.OutputValue =(removeGroupFromList.ToArray());
                ctxProvider.SetValue(UserContextHolder.GetCurrentUserContext(), editingContextId, pathStringArray, pair);
            }
            catch (Exception e)
            {

            }
            return new EmptyResult();
        }

        /// <summary>
        /// Sets a TimeSpan field from six colon-separated numbers: years, months, days, hours,
        /// minutes, seconds. Years count as 365 days and months as 30, so "1:2:3:4:5:6" gives 3 +
        /// 60 + 365 = 428 days, 4 hours, 5 minutes and 6 seconds.
        /// </summary>
        public ActionResult TimeSpanValue(string editingContextId, string path, string timeSpanValue)
        {
            string[] timespanStringArray = timeSpanValue.Split(':');
            int days = Convert.ToInt32(timespanStringArray[2]) + (Convert.ToInt32(timespanStringArray[1])*30) + (Convert.ToInt32(timespanStringArray[0]) * 365);
            TimeSpan timespanvalue = new TimeSpan(days, Convert.ToInt32(timespanStringArray[3]), Convert.ToInt32(timespanStringArray[4]), Convert.ToInt32(timespanStringArray[5]));
            var pathStringArray = path.Split(',');
            var ctxProvider = new ContextProviderServiceClient();
            var pair = new DataPair();
            pair.Name = "value";
            pair.OutputValue = timespanvalue;
            ctxProvider.SetValue(UserContextHolder.GetCurrentUserContext(), editingContextId, pathStringArray,
                pair);
            return new EmptyResult();
        }

        /// <summary>
        /// Builds an entity picker for an editor node, taking its allowed element types and entity
        /// types from the node's "ElementTypeInfo" and "EntityTypesInfo" editor configuration
        /// values. folderId sets where browsing starts.
        /// </summary>
        public ActionResult GetEntityPickerContent(string editorId, string pathString, String folderId, string entityPickerCallBack = "")
        {
            var model = GetContextProviderNodeModel(pathString, editorId);
            var epcModel = new EntityPickerContentModel()
            {
                EditingContextID = model.EditingContextID,
                RootFolderId = folderId,
                ElementTypes = PropertyGridHelper.GetEditorConfigurationValue<ElementType[]>(model.ContextProviderNode.EditorConfigurationValues, "ElementTypeInfo"),
                EntityTypeInfos = PropertyGridHelper.GetEditorConfigurationValue<EntityTypeInfo[]>(model.ContextProviderNode.EditorConfigurationValues, "EntityTypesInfo")
            };
            // The model's editing context id is then set to editorId, whatever the node model
            // held.
            epcModel.EditingContextID=editorId;
            // The callback name goes to the view, which uses it to report the picked entity.
            ViewBag.CallBackFunction = entityPickerCallBack;
            return PartialView("PropertyGrid/EntityPickerContent", epcModel);
        }

        

        /// <summary>
        /// Builds an entity picker for a single entity type by name, rooted at the given folder,
        /// without reading any editor node.
        /// </summary>
        public ActionResult GetEntityPickerContentByEntityTypeName(string rootFolderId, string entityTypeName, string editingId,string entityPickerCallBack = "")
        {
            var epcModel = new EntityPickerContentModel()
            {
                EntityTypeInfos = new[] { new EntityTypeInfo() { EntityTypeName = entityTypeName } },
                RootFolderId = rootFolderId,
                EditingContextID = editingId
            };
            ViewBag.CallBackFunction = entityPickerCallBack;
            return PartialView("PropertyGrid/EntityPickerContent", epcModel);
        }

        /// <summary>
        /// Builds an entity picker limited to Group entities, rooted at the "Groups Folder" folder
        /// id, with no editing context or callback set.
        /// </summary>
        public ActionResult GetEntityPickerContentByEntityTypeNameandRootFolder()
        {
            var epcModel = new EntityPickerContentModel()
            {
                EntityTypeInfos = new[]{new EntityTypeInfo(){EntityTypeName = typeof(Group).FullName}},
                RootFolderId = "Groups Folder"
            };    
            return PartialView("PropertyGrid/EntityPickerContent", epcModel);
        }
    }
}
