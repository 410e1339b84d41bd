/*
 * Serves the HTML page area's requests for the designer, session change tracking, knowledge base
 * searches, action menus and file downloads in the partial PageController class. Most actions copy
 * request values into ViewBag or ViewData and render a named view, calling service clients with
 * the current user context when data is needed. Each download action reads a FileData or
 * FileReference object that must already be stored in TempData under the requested name. It writes
 * that object back so it stays available for a later request, and returns the bytes as an
 * octet-stream attachment. GetTaggedEntities returns a delimited string that groups the tagged
 * entities by their short type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using System.Web.Mvc;
using TorveNor.Utilities.Caching;
using TorveNor.Data.DataTypes;
using TorveNor.Data.Xml;
using Decisions.Web.MVC.Host.Controllers;
using TorveNor.Security;
using TorveNor.Data.ORMapper;
using TorveNor.Utilities;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.ServiceLayer.PortalServer;
using TorveNor.Utilities.Xml;
using Decisions.Security;
using TorveNor.ServiceLayer.Actions;
using Decisions.Web.Security;
using Decisions.Web.Mvc.Host.Model_Binders;
using Decisions.Web.Mvc.Host.Controllers;
using TorveNor.Data.ORMapper.Objects;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;

using System.Reflection.Emit;
using TorveNor.ServiceLayer.Services.FileService;
using TorveNor.ServiceLayer.Services.FileReference;
using TorveNor.ServiceLayer.Services.Report;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Services.EntityUserData;
using TorveNor.ServiceLayer.Services.ProcessInstance;
using TorveNor.ServiceLayer.Services.Permission;
using TorveNor.ServiceLayer.Services.Organization;
using TorveNor.ServiceLayer.Services.KnowledgeBase;
using TorveNor.ServiceLayer.Services.SimpleSetting;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {
        /// <summary>
        /// Edit designer item
        /// </summary>
        /// <param name="entityid"></param>
        /// <param name="elementtype"></param>
        /// <returns></returns>
        public ActionResult EditDesignerItem(string entityid, string elementtype)
        {
            // The entity id and element type are handed to the view unchanged. The init parameters
            // string is built from the current HttpContext by HomeController helpers, and
            // XAPSource is the host address with the fixed path appended.
            ViewBag.entityId = entityid;
            ViewBag.elementType = elementtype;
            ViewBag.InitParams = Decisions.Web.MVC.Host.Controllers.HomeController.BuildStringParams(Decisions.Web.MVC.Host.Controllers.HomeController.BuildInitParams(HttpContext));
            ViewBag.XAPSource = String.Format("{0}{1}", Decisions.Web.MVC.Host.Controllers.HomeController.GetWelnotecHost(), "/SL/SilverBin/welnotec.xap");
            return View("_DesignerItemEditView");
        }

        /// <summary>
        /// Store data in session if text is changed
        /// </summary>
        /// <param name="originalText"></param>
        /// <param name="currentText"></param>
        /// <param name="Dataname"></param>
        public void StoreDataPairInSession([ModelBinder(typeof(DynamicParameterModelBinder))] object originalText, [ModelBinder(typeof(DynamicParameterModelBinder))] object currentText, string Dataname)
        {
            // Only string and DateTime values are compared, and a value of any other type leaves
            // the session untouched. A changed pair is stored under "org_" plus Dataname and
            // "new_" plus Dataname, so a later change for the same Dataname overwrites both keys.
            if (currentText is string)
            {
                // The original text is HTML-decoded and the current text is URL-decoded, so both
                // are plain text before they are compared. Because both are trimmed, an edit that
                // only adds or removes leading or trailing whitespace counts as no change.
                originalText = HttpUtility.HtmlDecode(originalText as string);
                currentText = HttpUtility.UrlDecode(currentText as string);
                if ((originalText as string).Trim() != (currentText as string).Trim())
                {
                    Session["org_" + Dataname] = originalText;
                    Session["new_" + Dataname] = currentText;
                }
            }
            else if (currentText is DateTime)
            {
                // In this branch originalText is unboxed as a DateTime, so both arguments are
                // expected to bind to DateTime values.
                if ((DateTime)currentText != (DateTime)originalText)
                {
                    Session["org_" + Dataname] = originalText;
                    Session["new_" + Dataname] = currentText;
                }
            }
        }

        /// <summary>
        /// Activity list
        /// </summary>
        /// <param name="ReportId"></param>
        /// <param name="folderId"></param>
        /// <param name="componentId"></param>
        /// <returns></returns>
        public ActionResult ViewFolderActivityList(string ReportId, string folderId, string componentId)
        {
            // The three ids are passed to the partial view as they are, and the view decides what
            // to load from them.
            ViewData["ReportId"] = ReportId;
            ViewData["folderId"] = folderId;
            ViewData["componentId"] = componentId;
            return PartialView("_FolderActivityList");
        }
        
        /// <summary>
        /// The bound KnowledgeBaseResult is rendered directly as the model of the fixed view path,
        /// with no service call.
        /// </summary>
        public ActionResult ShowKnowledgeBaseContent(KnowledgeBaseResult result)
        {
            return View("~/Areas/HtmlPage/Views/Page/_KnowledgeBaseResult.cshtml", result);
        }

        public ActionResult SearchKnowledeBaseItemsByType(string searchString, string kbType, 
                                                                string postedAfter, string postedBefore, 
                                                                string postedBy, string folderId)
        {
            try
            {
                // kbType is a comma-separated list, so "Article,Faq" becomes two type names. A
                // null or empty value searches with an empty type array.
                string[] typesToSearch;
                if (!String.IsNullOrEmpty(kbType))
                {
                    typesToSearch = kbType.Split(',');
                }
                else
                {
                    typesToSearch = new string[] { };
                }
                AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();
                KnowledgeBaseServiceClient client = new KnowledgeBaseServiceClient();

                DateTime parsedDate;
                // A date that fails to parse, including a null or empty string, becomes null, and
                // the search then has no bound on that side. Both lines reuse parsedDate, and each
                // one reads it right after its own TryParse.
                DateTime? afterDate = DateTime.TryParse(postedAfter, out parsedDate) ? (DateTime?)parsedDate : null;
                DateTime? beforeDate = DateTime.TryParse(postedBefore, out parsedDate) ? (DateTime?)parsedDate : null;
                var kbResults = client.SearchKnowledeBaseItemsByType(userContext, searchString, postedBy, typesToSearch, afterDate, beforeDate, folderId);
                ViewData["FolderID"] = folderId;

                return View("~/Areas/HtmlPage/Views/Page/_KnowledgeBasePartContentView.cshtml", kbResults);
            }
            catch(Exception ex)
            {
                // Any exception during the search or the view setup makes the action return null
                // instead of a view.
                return null;
            }
        }

        /// <summary>
        /// The bound action array becomes the view model, and the component id goes to ViewData so
        /// the view can tie the actions to their component.
        /// </summary>
        public ActionResult GetCustomActions (CustomAction[] actions, string componentId)
        {
            ViewData["componentId"] = componentId;
            return View("CustomActionsView", actions);
        }

        public ActionResult GetActionsOfAnyEntity(string editingId, string instanceId)
        {
            EntityDescriptionAndActions model = new EntityDescriptionAndActions();
            FolderServiceClient folderService = new FolderServiceClient();
            AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();

            // Both read-only and editing actions are requested, with the full type name of Address
            // passed as the entity type for the given editing id.
            model.Actions = folderService.GetActionsForAnyEntity(userContext, new EntityActionType[] { EntityActionType.ReadOnly, EntityActionType.Editing }, typeof(Address).FullName, editingId);
            ViewData["ActionEntityID"] = editingId;
            ViewData["ReportInsatnceID"] = instanceId;
            ViewData["ShowDescription"] = true;
            ViewData["MenuType"] = "designerGroupItem";
            // A new GUID with its dashes removed gives a 32-character hex id, so each rendered
            // menu gets its own identifier.
            ViewData["MenuInstanceId"] = Guid.NewGuid().ToString().Replace("{", "").Replace("}", "").Replace("-", "");
            return View("~/Areas/HtmlPage/Views/Page/_ActionsAndDescription.cshtml", model);
        }

        /// <summary>
        /// For single file and single file where file is saved in TempData as FileData
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        public FileContentResult SingleFileDownloadFileData(String strFileName)
        {
            // The key must name a FileData entry, and a missing entry makes the action return null
            // instead of a file. Writing the value back keeps the entry in TempData, so the same
            // link can be downloaded again.
            FileData fd = (FileData)TempData[strFileName];
            TempData[strFileName] = fd;
            if (fd != null)
            {
                byte[] contents = fd.Contents;

                // Return the content of the file
                return File(contents, @"application/octet-stream", fd.FileName);
            }
            return null;
        }

        /// <summary>
        /// For single file and single file where file is saved in TempData as FileReference
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        public FileContentResult SingleFileDownloadReference(String strFileName)
        {
            // This variant expects the TempData entry to be present, because fd.Size is read with
            // no null check.
            FileReferenceServiceClient fr = new FileReferenceServiceClient();
            FileReference fd = (FileReference)TempData[strFileName];
            TempData[strFileName] = fd;

            // The file comes from the file reference service in portions of at most 50000 bytes. A
            // 120000-byte file is requested at offsets 0, 50000 and 100000, and the last request
            // asks for 20000 bytes once remainingData falls below the portion size. A 30000-byte
            // file takes a single 30000-byte call, and a size of zero makes no call and returns an
            // empty file.
            int dataPortionSize = 50000;
            int fileOffset = 0;
            
            int remainingData = fd.Size;

            if (dataPortionSize > fd.Size)
            {
                dataPortionSize = fd.Size;
            }

            List<byte> data = new List<byte>();

            for (int i = fileOffset; i < fd.Size; i += dataPortionSize)
            {
                if (remainingData < dataPortionSize)
                {
                    dataPortionSize = remainingData;
                }
                // A portion that comes back null adds no bytes, but remainingData and the offset
                // still advance, so the following portions are requested at their usual offsets.
                FileData tempData = fr.GetData(UserContextHolder.GetCurrentUserContext(), fd, i, dataPortionSize);
                if (tempData != null)
                {
                    data.AddRange(tempData.Contents);
                }
                remainingData = remainingData - dataPortionSize;

            }
            // Return the content of the file
            return File(data.ToArray(), "application/octet-stream", fd.FileName);
        }

        /// <summary>
        /// For multi-file upload where FileData is returned
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        public FileContentResult MultiFileDownloadFileData(String strFileName)
        {
            // Behaves the same as SingleFileDownloadFileData: the entry is read, written back to
            // TempData, and returned as an attachment, or null is returned if it is missing.
            FileData fd = (FileData)TempData[strFileName];
            TempData[strFileName] = fd;
            if (fd != null)
            {
                byte[] contents = fd.Contents;

                // Return the content of the file
                return File(contents, @"application/octet-stream", fd.FileName);
            }
            return null;
        }

        /// <summary>
        /// For multi-file upload where FileReference is returned
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        public FileContentResult MultiFileDownloadReference(String strFileName)
        {
            // Works like SingleFileDownloadReference, reading the referenced file in 50000-byte
            // portions and joining them in offset order.
            FileReferenceServiceClient fr = new FileReferenceServiceClient();
            FileReference fd = (FileReference)TempData[strFileName];
            TempData[strFileName] = fd;
            int dataPortionSize = 50000;
            int fileOffset = 0;

            int remainingData = fd.Size;

            if (dataPortionSize > fd.Size)
            {
                dataPortionSize = fd.Size;
            }

            List<byte> data = new List<byte>();

            for (int i = fileOffset; i < fd.Size; i += dataPortionSize)
            {
                if (remainingData < dataPortionSize)
                {
                    dataPortionSize = remainingData;
                }
                FileData tempData = fr.GetData(UserContextHolder.GetCurrentUserContext(), fd, i, dataPortionSize);
                if (tempData != null)
                {
                    data.AddRange(tempData.Contents);
                }
                remainingData = remainingData - dataPortionSize;
            }
            // Return the content of the file
            return File(data.ToArray(), "application/octet-stream", fd.FileName);
        }

        /// <summary>
        /// Get a list of tagged entities from a tag name
        /// </summary>
        /// <param name="strTagName"></param>
        /// <returns></returns>
        public String GetTaggedEntities(String strTagName)
        {
            EntityHeaderData[] entityData;
            var folderSrvc = new FolderServiceClient();
            string retStr = string.Empty;

            entityData = folderSrvc.GetTaggedEntities(UserContextHolder.GetCurrentUserContext(), strTagName);
            String flowFoderIds = String.Empty;
            String assessmentIds = String.Empty;
            // Each entity becomes one "ShortTypeName,EntityName,Id,TypeName" record, and the later
            // steps get the fields back by splitting on commas.
            String[] flowFolderArray = new String[entityData.Length];
            String[] assessmentArray = new String[entityData.Length];
            int flowCounter = 0;
            int assessCounter = 0;
            foreach (var entity in entityData)
            {
                flowFolderArray[flowCounter] = entity.ShortTypeName + "," + entity.EntityName + ',' +
                                   entity.Id + ',' + entity.TypeName;
                flowCounter++;
            }
            flowCounter = 0;
            // Each pass over flowFolderArray takes the short type name of the first non-empty
            // record as the group key. It copies every record with that key into assessmentArray
            // in order and blanks it, and flowCounter counts the records placed so far. The loop
            // stops once the last slot is filled. For example, the records Flow/A, Report/B and
            // Flow/C are placed as Flow/A, Flow/C and Report/B.
            while (assessCounter != 1 && flowCounter < flowFolderArray.Length)
            {
                for (int i = 0; i < flowFolderArray.Length; i++)
                {
                    if (flowFolderArray[i] != "")
                    {
                        if (assessmentIds.Equals(String.Empty))
                            assessmentIds = flowFolderArray[i].Split(',')[0];
                        if (assessmentIds.Equals(flowFolderArray[i].Split(',')[0]))
                        {
                            assessmentArray[flowCounter] = flowFolderArray[i].Split(',')[0] + ',' + flowFolderArray[i].Split(',')[1] + ',' + flowFolderArray[i].Split(',')[2] + ',' + flowFolderArray[i].Split(',')[3];
                            if(flowCounter == (flowFolderArray.Length - 1))
                            {
                                assessCounter = 1;
                            }
                            flowFolderArray[i] = "";
                            flowCounter++;
                        }
                    }
                }
                // Clearing the key lets the next pass pick up the next short type name that still
                // has records.
                assessmentIds = String.Empty;
            }
            // The grouped records are joined into one string, with "#" between records of the same
            // short type and a "$" before each new type group. The example above gives
            // "Flow,A,…#Flow,C,…$Report,B,…". With no tagged entities both loops are skipped and
            // an empty string is returned.
            foreach (var entity in assessmentArray)
            {
                if(flowFoderIds.Equals(String.Empty))
                    flowFoderIds = entity.Split(',')[0];

                if (flowFoderIds.Equals(entity.Split(',')[0]))
                {
                    if(retStr == string.Empty)
                        retStr = retStr + entity.Split(',')[0] + "," + entity.Split(',')[1] + ',' + entity.Split(',')[2] + ',' + entity.Split(',')[3];
                    else
                        retStr = retStr + "#" + entity.Split(',')[0] + "," + entity.Split(',')[1] + ',' + entity.Split(',')[2] + ',' + entity.Split(',')[3];
                        
                }
                else
                {
                    flowFoderIds = entity.Split(',')[0];
                    retStr = retStr + "$" + entity.Split(',')[0] + ',' + entity.Split(',')[1] + ',' + entity.Split(',')[2] + ',' + entity.Split(',')[3];
                }
            }
            return retStr;
        }


    }
}
