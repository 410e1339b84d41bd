/*
 * Serves the page parts of an ASP.NET MVC host: report favorites, account details, file and image
 * uploads, documents, comments, folder data edits, incremental entity search, chat, and entity
 * action menus. Each action gets the caller's user context either from the request identity or
 * from UserContextHolder. It then creates a new service client for that one call and answers with
 * JSON, a partial view, an empty result or raw bytes. The upload actions return a file name and
 * Base64 contents, and AddDocument and AddComment take a file as one "name,base64" string.
 * OpenChatPartView finds or creates the chat id that the chat refresh, send and action calls later
 * receive.
 */
using Decisions.Web.Mvc.Host.Areas.Report.Models;
using Decisions.Web.Mvc.Host.Models.Account;
using TorveNor.Data.DataTypes;
using TorveNor.Data.ORMapper;
using TorveNor.Design.Report.Service;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.ServiceLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Services.Chat;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Services.Comment;
using TorveNor.Design.DataStructure;
using Decisions.Web.Security;
using TorveNor.Utilities;
using TorveNor.ServiceLayer.Reports;
using TorveNor.ServiceLayer.Services.Document;
namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {
        /// <summary>
        /// Adds the report to the current user's favorites through the report view service and
        /// answers with JSON true; the catch rethrows the exception unchanged, so any service
        /// failure still reaches the caller.
        /// </summary>
        public ActionResult AddReportToFavorites( string reportId, string folderId )
        {
            try
            {
                // The cast throws InvalidCastException if the request identity is not a
                // DecisionsIdentity, so the caller must be signed in through that identity type.
                AbstractUserContext userContext = ((DecisionsIdentity)User.Identity).UserContext;

                ReportViewServiceClient client = new ReportViewServiceClient();

                client.AddReportToFavorites( userContext, reportId );

                return Json( true );
            }
            catch( Exception )
            {
                throw;
            }
        }

        [HttpPost]
        public ActionResult SaveAccountInfo( AccountInfoModel model )
        {
            AbstractUserContext userContext = ((DecisionsIdentity)User.Identity).UserContext;

            TorveNor.ServiceLayer.Services.Folder.FolderServiceClient client = new TorveNor.ServiceLayer.Services.Folder.FolderServiceClient();

            // Loads the folder's existing data pairs; the one-element action array holds the
            // enum's default value, because a new array's elements are default-initialised.
            DataPair[] dataPairs = client.GetFolderViewData( userContext, model.FolderID, new EntityActionType[1] ).FolderData;
            // Copies each submitted model field onto the pair with the matching name; pairs with
            // other names keep their loaded values, and a model field with no matching pair is not
            // saved.
            foreach( DataPair pair in dataPairs )
            {
                switch( pair.Name )
                {
                    case "FirstName":
                        pair.OutputValue = model.FirstName;
                        break;
                    case "MiddleInitial":
                        pair.OutputValue = model.MiddleInitial;
                        break;
                    case "LastName":
                        pair.OutputValue = model.LastName;
                        break;
                    case "AddressLine1":
                        pair.OutputValue = model.Address1;
                        break;
                    case "AddressLine2":
                        pair.OutputValue = model.Address2;
                        break;
                    case "City":
                        pair.OutputValue = model.City;
                        break;
                    case "State":
                        pair.OutputValue = model.State;
                        break;
                    case "Country":
                        pair.OutputValue = model.Country;
                        break;
                    case "PostalCode":
                        pair.OutputValue = model.PostalCode;
                        break;
                    case "EmailAddress":
                        pair.OutputValue = model.EmailAddress;
                        break;
                    case "TwitterID":
                        pair.OutputValue = model.TwitterId;
                        break;
                }
            }

            // Commits the whole array, so untouched pairs are written back with the values they
            // were loaded with.
            client.CommitAdditionalFolderData( userContext, model.FolderID, dataPairs );

            // Re-renders the account partial from the submitted model, not from data read back
            // from the service.
            return View( "_AccountInfoView", model );
        }


        /// <summary>
        /// Expects the file name in the "qqfile" request value and the file bytes as the raw
        /// request body; it stores nothing and only echoes the file back to the browser.
        /// </summary>
        public ActionResult UploadDocument( string actionUniqueId )
        {
            if( Request["qqfile"] == null || Request.InputStream == null )
                throw new Exception( "No file to upload" );
            // The buffer is sized to the whole body so that one Read call can fill it.
            byte[] data = new byte[Request.InputStream.Length];
            long length = Request.InputStream.Read( data, 0, (int)Request.InputStream.Length );

            string encoded = Convert.ToBase64String(data, 0, data.Length);

            // Answers with a JSON array of three strings: the file name, the Base64 contents and
            // the byte count. For example, a 3-byte file gives 4 Base64 characters and the count
            // "3".
            List<String> lstResponse = new List<string>();
            lstResponse.Add(Request["qqfile"]);
            lstResponse.Add(encoded);
            lstResponse.Add(Convert.ToString(data.Length));

            return Json(lstResponse);
        }

        /// <summary>
        /// Reads the body the same way as UploadDocument but answers with only the Base64 string,
        /// and accepts POST requests only.
        /// </summary>
        [HttpPost]
        public DecisionsJsonResult UploadImage( string actionUniqueId )
        {
            if( Request["qqfile"] == null || Request.InputStream == null )
                throw new Exception( "No file to upload" );
            byte[] data = new byte[Request.InputStream.Length];
            long length = Request.InputStream.Read( data, 0, (int)Request.InputStream.Length );

            string encoded = Convert.ToBase64String( data, 0, data.Length );

            return (new DecisionsJsonResult() { Data = encoded });
        }



        /// <summary>
        /// ChildActionOnly limits this overload to rendering from inside a view; it cannot be
        /// reached by URL. It bundles the part settings, the folder and instance ids, and the
        /// folder's current documents for the "_AddDocument" partial.
        /// </summary>
        [ChildActionOnly]
        public ActionResult AddDocument( Welnotec.Components.Page.AddDocumentPart model, string folderId, string InstanceId )
        {
            AddDocumentModel objAddDocumentModel = new AddDocumentModel();
            objAddDocumentModel.addDocumentpart = model;
            objAddDocumentModel.FolderID = folderId;
            objAddDocumentModel.InstanceID = InstanceId;

            AbstractUserContext userContext = ((DecisionsIdentity)User.Identity).UserContext;
            Document[] allExistingDocument;

            DocumentServiceClient client = new DocumentServiceClient();
            allExistingDocument = client.GetDocumentsByFolderId(userContext, folderId);

            objAddDocumentModel.AllExistingDocument = allExistingDocument;
            
            return PartialView( "_AddDocument", objAddDocumentModel );
        }

        /// <summary>
        /// Is chosen over the child-action overload by HttpPost and its own parameters; the
        /// document argument is "fileName,base64Contents".
        /// </summary>
        [HttpPost]
        public ActionResult AddDocument( string document, string folderId, string title, string description )
        {
            try
            {
                if( string.IsNullOrEmpty( document ) )
                    throw new ArgumentNullException( "No file selected" );
                if( string.IsNullOrEmpty( title ) )
                    throw new ArgumentNullException( "please specify title" );
                // For "a.txt,SGk=", index 0 gives the file name "a.txt" and index 1 is decoded
                // into the stored bytes; Convert.FromBase64String throws FormatException on
                // invalid Base64, and that lands in the catch below.
                string[] documentData = document.Split( ',' );

                FileData fileData = new FileData();
                fileData.FileName = documentData[0];
                fileData.Contents = Convert.FromBase64String( documentData[1] );

                TitleDescriptionAndFile file = new TitleDescriptionAndFile();
                file.Title = title;
                file.File = fileData;
                file.Description = description;

                AbstractUserContext userContext = ((DecisionsIdentity)User.Identity).UserContext;

                TorveNor.ServiceLayer.Services.Document.DocumentServiceClient client = new TorveNor.ServiceLayer.Services.Document.DocumentServiceClient();

                client.AddDocument( userContext, folderId, file );
            }
            catch( Exception )
            {
                // Every failure, validation included, becomes a bare 500 status with no message;
                // returning null lets MVC send an empty response either way.
                Response.StatusCode = 500;
            }

            return null;
        }

        [HttpPost]
        public ActionResult AddComment( string document, string folderId, string title, string description, string commentType )
        {
            try
            {
                if( string.IsNullOrWhiteSpace( folderId ) )
                {
                    throw new ArgumentNullException( folderId, "FolderID is has not been provided" );
                }
                // Only "QuickComment" may omit the title; "QuickCommentFromFolderActivityPart" and
                // the other types still require it.
                if( commentType != "QuickComment" )
                {
                    if( string.IsNullOrWhiteSpace( title ) )
                    {
                        throw new ArgumentNullException( title, "Please Enter The Title" );
                    }
                }
                AbstractUserContext userContext = ((DecisionsIdentity)User.Identity).UserContext;

                CommentServiceClient client = new CommentServiceClient();

                // The Comment object is used only by the DefaultComment and AllowAddDoc cases; the
                // quick-comment cases send just the description text.
                Comment comment = new Comment();
                comment.CommentName = title;
                comment.EntityFolderID = folderId;
                comment.CommentDescription = description;

                // A commentType that matches no case saves nothing and raises no error.
                switch( commentType )
                {
                    case "DefaultComment":
                        client.AddComment( userContext, folderId, comment );
                        break;
                    case "QuickComment":
                        if( string.IsNullOrWhiteSpace( description ) )
                            throw new ArgumentNullException( description, "Enter the comment description" );
                        client.AddQuickComment( userContext, folderId, description );
                        break;
                    case "QuickCommentFromFolderActivityPart":
                        if( string.IsNullOrWhiteSpace( description ) )
                            throw new ArgumentNullException( description, "Enter the comment description" );
                        else
                        {
                            // The description arrives URL-encoded ("a%20b" becomes "a b") and is
                            // then wrapped in an HTML body with a fixed Arial 12px style before it
                            // is stored.
                            description = HttpUtility.UrlDecode( description );
                            description = string.Format( "<html><head></head><body style=\"font-family: 'Arial'; font-size: 12px\">{0}</body></html>", description );

                            client.AddQuickComment( userContext, folderId, description );
                        }
                        break;
                    case "AllowAddDoc":
                        if( string.IsNullOrWhiteSpace( document ) )
                            throw new ArgumentNullException( document, "Attach the document" );
                        else
                        {
                            // Uses the same "name,base64" layout as AddDocument: index 0 is the
                            // file name and index 1 the Base64 contents attached to the comment.
                            string[] documentData = document.Split( ',' );

                            FileData fileData = new FileData();
                            fileData.FileName = documentData[0];
                            fileData.Contents = Convert.FromBase64String( documentData[1] );

                            client.AddDocumentComment( userContext, folderId, comment, fileData );
                        }
                        break;
                }
            }
            catch( Exception ex )
            {
                // The error text goes into the status description, using the inner exception's
                // full text when there is one; the status code itself is left as is.
                Response.StatusDescription = ex.InnerException != null ? ex.InnerException.ToString() : ex.Message;
            }

            return null;
        }

        /// <summary>
        /// Mirrors AddReportToFavorites: removes the report from the current user's favorites,
        /// answers with JSON true and rethrows failures.
        /// </summary>
        public ActionResult RemoveReportFromFavorites( string reportId, string folderId )
        {
            try
            {
                AbstractUserContext userContext = ((DecisionsIdentity)User.Identity).UserContext;

                ReportViewServiceClient client = new ReportViewServiceClient();

                client.RemoveReportFromFavorites( userContext, reportId );

                return Json( true );
            }
            catch( Exception )
            {
                throw;
            }
        }


        /// <summary>
        /// Returns the first pair whose name matches exactly (case-sensitive), or null when the
        /// array is null or holds no match.
        /// </summary>
        private static DataPair GetDataPair( string dataName, DataPair[] dataPairs )
        {
            if( dataPairs != null )
                foreach( DataPair data in dataPairs )
                    if( data.Name == dataName )
                        return data;
            return null;
        }

        /// <summary>
        /// Commits folder field edits staged in session state and returns the folder id as plain
        /// text.
        /// </summary>
        public string SaveFolderData( string folderId )
        {
            AbstractUserContext userContext = Decisions.Web.Security.UserContextHolder.GetCurrentUserContext();
            FolderServiceClient client = new FolderServiceClient();

            FolderViewData data = client.GetFolderViewData( userContext, folderId, new EntityActionType[] { EntityActionType.Edit } );
            DataPair[] existingPairs = data.FolderData;

            List< DataPair > pairsToEdit = new List< DataPair >();
            foreach( DataPair existingPair in existingPairs )
            {
                // A field is written only if the session holds an "org_" key for its name; the
                // value comes from the matching "new_" key. For example, Session["org_City"] set
                // and Session["new_City"] = "X" commits City = "X".
                if( Session["org_" + existingPair.Name] != null )
                {
                    pairsToEdit.Add( new DataPair( existingPair.Name, Session["new_" + existingPair.Name] ) );
                }
            }

            // Only the staged pairs are sent, so fields without session entries keep their stored
            // values.
            client.CommitAdditionalFolderData( userContext, folderId, pairsToEdit.ToArray() );

            return folderId;
        }

        public ActionResult IncrementalSearch( string str, bool SearchAllTypes, bool Description, string componentId, string type )
        {
            EntityTypeInfo[] entites;

            AbstractUserContext userContext = ((DecisionsIdentity)User.Identity).UserContext;
            FolderServiceClient client = new FolderServiceClient();

            DataStructureServiceClient dataStructureClient = new DataStructureServiceClient();
            string[] allFolderEntityTypeNames = dataStructureClient.GetAllFolderEntityTypes(userContext);

            // With SearchAllTypes, every folder entity type is searched; otherwise type is a
            // '*'-separated list, so "A*B" yields two type infos. In that branch type must not be
            // null, or Split throws NullReferenceException.
            if( SearchAllTypes )
            {
                entites = allFolderEntityTypeNames.Select(t => new EntityTypeInfo()
                {
                    EntityTypeName = t
                }).ToArray();
            }
            else
            {
                string[] arrSelectdtypes = type.Split('*');
                entites = arrSelectdtypes.Select(t => new EntityTypeInfo()
                {
                    EntityTypeName = t
                }).ToArray();               
            }

            // The Description flag is passed through to the search and also stored for the view,
            // so the partial can show whether descriptions were searched.
            EntityHeaderData[] result = client.SearchEntities(userContext, str, entites, true, Description, null, null, false, false, null, null, null, null, null);
            ViewData["componentId"] = componentId;
            ViewData["checkDescription"] = Description;
            // Only the first ten hits reach the partial, whatever number the service returns.
            EntityHeaderData[] head = result.Take(10).ToArray();
            return PartialView("_IncrementalSearchPart", head);
        }

        public ActionResult OpenChatPartView(string folderId, string componentId)
        {
            Welnotec.Components.Page.Chat.ChatPart chatPart = new Welnotec.Components.Page.Chat.ChatPart();
            AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();

            var client = new ChatServiceClient();
            var folderClient = new TorveNor.ServiceLayer.Services.Folder.FolderServiceClient();

            // Describes a folder entity that carries the ChatData extension; the lookup below uses
            // it to find a chat that already exists in this folder.
            var entityTypeInfoForFolderView = new EntityTypeInfo() { EntityTypeName = typeof(Folder).FullName, ExtensionTypeName = typeof(ChatData).FullName };
            var entities = folderClient.GetEntitiesForFolder(userContext, folderId,
                new[] { entityTypeInfoForFolderView }, 1);

            var actionTypes = new[] { EntityActionType.Copy, EntityActionType.Edit, EntityActionType.View, EntityActionType.Delete, EntityActionType.Invite };
            var actions = folderClient.GetActionsForAnyEntity(userContext, actionTypes, entityTypeInfoForFolderView.EntityTypeName, folderId);

            string chatId = string.Empty;

            // Reuses the first chat found in the folder; only when there is none is a new chat
            // created with fixed settings, so repeat opens share the same chat.
            if (entities != null && entities.EntityIdentifiers != null && entities.EntityIdentifiers.Length > 0)
            {
                chatId = entities.EntityIdentifiers[0].Id;
            }
            else
            {
                chatId = client.CreateChat(
                    userContext,
                    "Chat",
                    ChatType.OTO,
                    ChatClosingOptions.None,
                    folderId,
                    "30");
            }

            AccountServiceClient accountService = new AccountServiceClient();
            // Uses the current context directly when it already is a SessionUserContext; otherwise
            // it logs in to get one, whose session value then maps to the account id and, through
            // it, to the account.
            SessionUserContext scontext = userContext as SessionUserContext ?? accountService.LoginUser(userContext);
            string accid = accountService.GetAccountIDBySessionID(userContext, scontext.SessionValue);
            Account acc = accountService.GetByID(userContext, accid);

            chatPart.ChatId = chatId;
            ViewData["componentId"] = componentId;
            // The account's email goes to the view and is later passed back to ChatMessageRefresh
            // as userEmailIdd.
            ViewData["userEmailId"] = acc.EmailAddress;
            ViewData["context"] = userContext;
            return PartialView("ChatPartView", chatPart);
        }
        /// <summary>
        /// Lists the chat's current participants for the given folder id and renders them in the
        /// participants partial.
        /// </summary>
        public PartialViewResult refreshChatParticipantsView(string componentId,string folderId)
        {
            AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();
            ChatParticipant[] chatUsers = new ChatServiceClient().CurrentParticipants(userContext, folderId);

            ViewData["componentId"] = componentId;
            ViewData["folderId"] = folderId;
            return PartialView("_ChatPartParticipantsView", chatUsers);

        }
        public PartialViewResult ChatMessageRefresh(string days,string chatID, string component,string userEmailIdd)
        {
            AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();
            ChatMessage[] messages =null;
            // days is either "Beginning" or an integer string added to the current time, so "-7"
            // asks for messages from seven days ago until now. Any other text makes
            // Convert.ToInt32 throw FormatException, and null converts to 0, which gives an empty
            // time window.
            if (days != "Beginning"){
                messages = new ChatServiceClient().GetMessageHistory(userContext,chatID,DateUtilities.Now().AddDays(Convert.ToInt32(days)),DateUtilities.Now());
            }
            else
            {
                messages = new ChatServiceClient().GetMessageHistoryFromBeginning(userContext, chatID, DateUtilities.Now());
            }
           
            ViewData["componentId"] = component;
            // The chat id is stored under the "folderId" key, the key the message partial reads.
            ViewData["folderId"] = chatID;
            ViewData["userEmailId"] = userEmailIdd;
            return PartialView("_ChatPartMessageView", messages);
        }
        /// <summary>
        /// Posts the message to the chat; the void return lets MVC send an empty response.
        /// </summary>
        public void ChatPartSendAction(string chatFolderId,string Message)
        {
            AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();
            var client = new ChatServiceClient();
            client.PostMessage(userContext, chatFolderId, Message);
        }
        public ActionResult GetChatAction(string instanceID,string folderID,string actionEntityName, string actionEntityID, string ActionType,bool ShowDescription = false)
        {
            // Without an entity id, it returns a JSON string instead of the actions view, and
            // allows this on GET.
            if (string.IsNullOrWhiteSpace(actionEntityID)) return Json("no actions provided", JsonRequestBehavior.AllowGet);
            AbstractUserContext userContext = Decisions.Web.Security.UserContextHolder.GetCurrentUserContext();
            FolderServiceClient client = new FolderServiceClient();

            EntityDescriptionAndActions descriptionAndActions = client.GetDescriptionAndActionsForAnyEntity(userContext, new[] { EntityActionType.View, EntityActionType.Delete, EntityActionType.Edit }, actionEntityName, actionEntityID);
            EntityDescriptionAndActions actionToBeUpdated = new EntityDescriptionAndActions();
            var filteredActionHeaders = new System.Collections.Generic.List<ActionHeader>();

            // For any ActionType other than "Invite", actions are taken from the first parent
            // folder of folderID, which must have at least one parent or indexing [0] throws. The
            // description is replaced by that parent lookup as well.
            if (ActionType != "Invite")
            {
                ParentFolderData[] parentFolders = new ChatServiceClient().GetParentFolders(Decisions.Web.Security.UserContextHolder.GetCurrentUserContext(), folderID);
                string id = parentFolders[0].FolderId;
                descriptionAndActions = client.GetDescriptionAndActionsForAnyEntity(userContext, new[] { EntityActionType.View, EntityActionType.Delete, EntityActionType.Edit }, actionEntityName, id);
                ActionHeader[] parentFolderActions = descriptionAndActions.ActionHeaders;
                if (parentFolderActions.Any())
                {
                    foreach (ActionHeader item in parentFolderActions)
                    {
                        filteredActionHeaders.Add(item);
                    }
                }
            }
            else
            {
                // For "Invite", keeps only the entity's own headers whose Ca value equals
                // ActionType.
                var inviteHeaders = descriptionAndActions.ActionHeaders.Where(s => s.Ca == ActionType);
                if (inviteHeaders.Any())
                {
                    filteredActionHeaders.AddRange(inviteHeaders.ToArray());
                }
            }

            // The description comes from whichever lookup ran last: the parent folder's for
            // non-invite types, the entity's own for "Invite".
            actionToBeUpdated.Description = descriptionAndActions.Description;
            // The collected headers go through DoActionFiltering before the view receives them.
            actionToBeUpdated.ActionHeaders = DoActionFiltering(filteredActionHeaders.ToArray());
            ViewData["ActionEntityID"] = actionEntityID;
            ViewData["ReportInsatnceID"] = instanceID;
            ViewData["FolderID"] = folderID;
            ViewData["ShowDescription"] = ShowDescription;
            return View("_ActionsAndDescription", actionToBeUpdated);
        }
        /// <summary>
        /// Writes the document bytes straight to the response as an attachment and flushes them;
        /// the void return adds nothing to the output.
        /// </summary>
        public void ChatDocumentDownload(string documentId)
        {

            FileData file = new DocumentServiceClient().GetDocumentData(((DecisionsIdentity)User.Identity).UserContext, documentId);
            byte[] fileResult = file.Contents;

            Response.ContentType = file.FileType;
            Response.AppendHeader("Content-Length", file.Length.ToString());
            Response.AppendHeader("Content-Disposition", string.Format("attachment; filename={0}", file.FileName));

            Response.OutputStream.Write(fileResult, 0, fileResult.Length);
            Response.Flush();
        }

        public ActionResult GetReportRowDescriptionAndAction( string instanceID,string actionEntityName, string actionEntityID, string folderId, bool previewShowActions = false, string menuInstanceId = null, bool ShowDescription = true,bool ignoreNavigateToParent=true,string menuType=null,bool getActionsOfSpecificCategory=false,string filterActionCategoryName=null)
        {
            // folderId is checked before actionEntityID, so a missing folder id throws even when
            // there is no entity to describe.
            if (string.IsNullOrWhiteSpace(folderId))
            {
                throw new Exception("folderID can not be empty or null");
            }
            if(string.IsNullOrWhiteSpace(menuInstanceId))
            {
                // When the caller supplies no menu instance id, one is made from a new GUID with
                // braces and dashes stripped, which leaves 32 hex characters.
                menuInstanceId = System.Guid.NewGuid().ToString();
                menuInstanceId = menuInstanceId.Replace("{", "").Replace("}", "").Replace("-", "");
            }
            if (string.IsNullOrWhiteSpace(actionEntityID)) return Json("no actions provided", JsonRequestBehavior.AllowGet);
            EntityDescriptionAndActions descriptionAndActions = GetFilterdReportRowDescriptionAndAction(actionEntityName,actionEntityID, folderId, true,getActionsOfSpecificCategory, filterActionCategoryName);
            // hasAction is true when any returned header is flagged as the default grid action.
            ActionHeader action= descriptionAndActions.ActionHeaders.FirstOrDefault(t => t.IsDefaultGridAction);
            ViewBag.hasAction = action != null;
            ViewBag.previewShowAction = previewShowActions;
            ViewData["ActionEntityID"] = actionEntityID;
            ViewData["ReportInsatnceID"] = instanceID;
            ViewData["FolderID"] = folderId;
            ViewData["ShowDescription"] = ShowDescription;
            ViewData["MenuType"] = menuType;
            ViewData["MenuInstanceId"] = menuInstanceId;
            // Uses the full view path, so the view resolves the same way whatever route reached
            // this action.
            return View("~/Areas/HtmlPage/Views/Page/_ActionsAndDescription.cshtml", descriptionAndActions);
        }



    }
}
