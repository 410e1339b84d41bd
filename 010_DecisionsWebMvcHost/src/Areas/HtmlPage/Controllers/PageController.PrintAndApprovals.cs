/*
 * Serves the page designer's report viewer, print/export, image viewer and approval-chain editor
 * over HTTP, with each action delegating to a service client under the current user's context.
 * Print, preview and email actions share one path: Export turns the output mode into an export
 * element, GetExportedReportPreview runs the export job and waits for it, and the returned folder
 * id is shown, sized or emailed. The approval actions all load an ApprovalChain from
 * DynamicObjectContextProvider by its full context id, change its Levels or their Approvers in
 * place, then unregister and re-register it under the id without the "DynamicContextID_" prefix.
 * Level and approver positions arrive as strings and are parsed to array indexes.
 */
using Decisions.Web.Mvc.Host.Controllers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Welnotec.Components.Page.Grid;
using Welnotec.Components.Page.ImageViewer;
using Welnotec.Components.Page.ReportViewer;
using TorveNor.Data.DataTypes;
using Welnotec.Components.ApprovalActionPicker;
using Decisions.Web.Security;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models.PropertyGrid;
using Decisions.Web.Mvc.Host.Models;
using System.Drawing;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities;
using Decisions.Web.Mvc.Host.Models.PropertyGrid;






namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {

        #region Redesigned report viewer
        #region charts

        /// <summary>
        /// Get Chart/ Report Data in string format
        /// </summary>
        public string GetResourceViewerData(string strName)
        {
            // Rows are joined as "value,entityId,typeName" records separated by '#'; for example,
            // two rows give "A,1,T#B,2,U".
            string returnString = string.Empty;
            TorveNor.Design.Report.Service.Comunication.ReportRow[] rows = null;

            TorveNor.Design.Report.Service.ReportViewServiceClient client = new TorveNor.Design.Report.Service.ReportViewServiceClient();
            // strName is expected to hold at least two comma-separated parts: the first and second
            // parts are passed, in that order, to LoadReportRawData. If either part is empty, no
            // call is made and an empty string is returned.
            if (!String.IsNullOrEmpty(strName.Split(',')[1]))
            {
                if (!String.IsNullOrEmpty(strName.Split(',')[0]))
                {
                    TorveNor.Design.Report.Service.Comunication.ReportViewResult result = client.LoadReportRawData(UserContextHolder.GetCurrentUserContext(), strName.Split(',')[0], strName.Split(',')[1]);
                    if (result != null)
                    {
                        rows = result.Rows;
                    }
                }
            }
            if (rows != null)
            {
                foreach (var item in rows)
                {
                    // The first record gets no leading '#', so the result never starts or ends
                    // with a separator.
                    if (returnString.Equals(string.Empty))
                    {
                        
                       // Each record takes the third data cell's output value and the identity of
                       // the row's first entity action.
                       returnString = returnString + item.Data[2].OutputValue + "," + item.EntityActions[0].EntityID + "," + item.EntityActions[0].EntityTypeName;
                    }
                    else
                    {
                        returnString = returnString + "#" + item.Data[2].OutputValue + "," + item.EntityActions[0].EntityID + "," + item.EntityActions[0].EntityTypeName;
                    }
                }
            }
            return returnString;
        }
        #endregion

        #region Image Viewer
        /// <summary>
        /// Streams a stored image to the browser as JPEG bytes.
        /// </summary>
        public FileContentResult ImageFolderGetImg(string ImageId)
        {
            TorveNor.ServiceLayer.Services.Image.ImageServiceClient imageservice = new TorveNor.ServiceLayer.Services.Image.ImageServiceClient();
            byte[] filedata = imageservice.GetStoredImageById(UserContextHolder.GetCurrentUserContext(), ImageId);
            if (filedata != null)
            {
                return new FileContentResult(filedata, "image/jpeg");
            }
            // A null action result is run by MVC as an empty response, so a missing image yields
            // an empty body, not an error page.
            return null;
        }
        #endregion



        #region Page Print
        /// <summary>
        /// The four values reach the print window view only through ViewData.
        /// </summary>
        public ActionResult GetPrintReportWindow(string reportId, string outputMode, string instanceId, string folderId)
        {
            ViewData["ReportId"] = reportId;
            ViewData["OutputMode"] = outputMode;
            ViewData["InstanceId"] = instanceId;
            ViewData["FolderId"] = folderId;
            return View("_PrintReportWindow");
        }

        /// <summary>
        /// ViewBag wraps the same ViewData dictionary, so the ad hoc chart view can read all five
        /// values either way.
        /// </summary>
        public ActionResult AddAdHocChartWindow(string reportId, string componentId, string instanceId, string countByField, string groupBy)
        {
            ViewData["ReportId"] = reportId;
            ViewData["ComponentId"] = componentId;
            ViewData["InstanceId"] = instanceId;
            ViewBag.CountByField = countByField;
            ViewBag.GroupBy = groupBy;
            return View("_AddAdHocChart");
        }

        /// <summary>
        /// Runs the export synchronously and returns, as JSON, the folder id that holds the
        /// exported file.
        /// </summary>
        public ActionResult PrintButtonPreview(string currentFolderId, string reportId, string outputmode, string viewToPrint, string selectedView, string printExporterType)
        {

            TorveNor.Design.Page.Layouts.ExportElement exportedElement = Export(currentFolderId, reportId, outputmode);
            string requestedFolderID = GetExportedReportPreview(currentFolderId, printExporterType, exportedElement);
            return Json(requestedFolderID);
        }

        /// <summary>
        /// Starts an export job of the requested kind and blocks until the print export service
        /// reports it complete, then returns the job result, which callers treat as the exported
        /// file's folder id.
        /// </summary>
        private string GetExportedReportPreview(string currentFolderId, string printExporterType, TorveNor.Design.Page.Layouts.ExportElement exportedElement)
        {
            string requestedFolderID = string.Empty;
            TorveNor.Design.Page.PrintExportServiceClient printExpServiceClient = new TorveNor.Design.Page.PrintExportServiceClient();
            string jobuniqueid = null;
            TorveNor.Design.Page.PrintContext printContext = new TorveNor.Design.Page.PrintContext();
            TorveNor.ServiceLayer.Services.Folder.FolderServiceClient folderservice = new TorveNor.ServiceLayer.Services.Folder.FolderServiceClient();
            printContext.FolderId = currentFolderId;

            // Only the exact strings "pdf" and "html" are matched; any other value, including
            // null, starts an Excel export.
            if (printExporterType == "pdf")
            {
                // The PDF job also receives the export element as its print template.
                TorveNor.Design.Page.PDFSettings pdfSettings = new TorveNor.Design.Page.PDFSettings() { PrintTemplate = exportedElement };
                jobuniqueid = printExpServiceClient.StartPDFExportJob(UserContextHolder.GetCurrentUserContext(), exportedElement, printContext, pdfSettings);

            }
            else if (printExporterType == "html")
            {
                jobuniqueid = printExpServiceClient.StartHtmlExportJob(UserContextHolder.GetCurrentUserContext(), exportedElement, printContext);
            }
            else
            {
                jobuniqueid = printExpServiceClient.StartExcelExportJob(UserContextHolder.GetCurrentUserContext(), exportedElement, printContext);
            }


            // The loop calls IsJobCompleted back to back with no pause; it exits through the break
            // right after GetJobResult, so whatever that call returns, even an empty string, is
            // the result. While the job is unfinished the request thread stays in this loop.
            do
            {
                if (printExpServiceClient.IsJobCompleted(UserContextHolder.GetCurrentUserContext(), jobuniqueid))
                {
                    requestedFolderID = printExpServiceClient.GetJobResult(UserContextHolder.GetCurrentUserContext(), jobuniqueid);
                    break;
                }
            } while (string.IsNullOrWhiteSpace(requestedFolderID));
            return requestedFolderID;
        }

        /// <summary>
        /// Maps the client's output mode string to an export element; any value other than "Grid",
        /// "Text" or "Blurb" leaves outputMode null and the method returns null.
        /// </summary>
        private TorveNor.Design.Page.Layouts.ExportElement Export(string currentFolderId, string reportId, string outputmode)
        {
            TorveNor.Design.Page.Layouts.ExportElement exportedElement = null;
            Welnotec.Components.Page.ReportViewer.OutputMode? outputMode = null;
            if (outputmode == "Grid") outputMode = OutputMode.Grid;
            else if (outputmode == "Text") outputMode = OutputMode.Text;
            else if (outputmode == "Blurb") outputMode = OutputMode.Blurb;

            // Comparing a nullable enum with a value is false when it is null, so an unmatched
            // mode falls through both branches.
            if (outputMode == OutputMode.Grid)
            {
                exportedElement = new TorveNor.Design.Page.Layouts.ExportReportView()
                {
                    FolderId = currentFolderId,
                    ReportId = reportId,
                    OutputType = TorveNor.Design.Page.Layouts.ExportReportViewType.AsGrid

                };
            }
            else if (outputMode == OutputMode.Blurb || outputMode == OutputMode.Text)
            {
                // Blurb and Text share one element and differ only in OutputType: Blurb gives
                // AsBlurb, Text gives AsTextList.
                TorveNor.Design.Page.Layouts.ExportReportView exportedView = new TorveNor.Design.Page.Layouts.ExportReportView()
                {
                    FolderId = currentFolderId,
                    ReportId = reportId
                };
                if (outputMode == OutputMode.Blurb) exportedView.OutputType = TorveNor.Design.Page.Layouts.ExportReportViewType.AsBlurb;
                else if (outputMode == OutputMode.Text) exportedView.OutputType = TorveNor.Design.Page.Layouts.ExportReportViewType.AsTextList;
                exportedElement = exportedView;
            }
            return exportedElement;
        }


        /// <summary>
        /// Runs the same export as PrintButtonPreview, then builds the send-email dialog model
        /// around the exported folder.
        /// </summary>
        public ActionResult GetSendEmailWindow(string instanceId, string currentFolderId, string reportId, string outputmode, string viewToPrint, string selectedView, string printExporterType)
        {
            TorveNor.Design.Page.Layouts.ExportElement exportedElement = Export(currentFolderId, reportId, outputmode);
            string exportedFileFolderID = GetExportedReportPreview(currentFolderId, printExporterType, exportedElement);

            SendEmailModel sendEmailModel = new SendEmailModel() { InstanceId = instanceId, ExportedFolderId = exportedFileFolderID };
            TorveNor.Design.Page.PrintExportServiceClient exportclient = new TorveNor.Design.Page.PrintExportServiceClient();
            // The file size is read after the export has finished, since GetExportedReportPreview
            // only returns once the job is complete.
            sendEmailModel.AttchedFileSize = exportclient.GetExportedFileSize(UserContextHolder.GetCurrentUserContext(), exportedFileFolderID);
            // The display name is built from the exporter type, for example "pdf" gives "Exported
            // PDF".
            sendEmailModel.AttachedFileName = "Exported " + printExporterType.ToUpper();
            return View("_SendEmailWindow", sendEmailModel);
        }


        #region send Email processing*

        /// <summary>
        /// Posted by the send-email dialog; ExportedFolderId carries the folder that
        /// GetSendEmailWindow put in the model.
        /// </summary>
        public ActionResult SendExportedFileInEmail(SendEmailModel model)
        {
            if (ModelState.IsValid)
            {
                var simpleEmail = new TorveNor.ServiceLayer.Actions.Common.SimpleEmail();
                simpleEmail.To = model.To;
                simpleEmail.Subject = model.Subject;
                simpleEmail.TextBody = model.Message;
                // The HTML body is the HTML-encoded message, so any markup the user typed is shown
                // as literal text.
                simpleEmail.HtmlBody = HttpUtility.HtmlEncode(model.Message);

                TorveNor.Design.Page.PrintExportServiceClient serviceclient = new TorveNor.Design.Page.PrintExportServiceClient();
                serviceclient.SendExportedFileInEmail(UserContextHolder.GetCurrentUserContext(), model.ExportedFolderId, simpleEmail);

                // A null result is turned by MVC into an empty response, which is the success
                // signal to the caller.
                return (null);
            }
            else
            {
                return this.GetAjaxModelValidationResult();
            }
        }

        #endregion



        #endregion
        #region Redesigned report viewer. Changed Image Control with silver control
        /// <summary>
        /// Takes a single uploaded image from the raw request body and stores it as the image
        /// document of the given folder.
        /// </summary>
        public ActionResult ImageViewerSilverPartChangeImage(string folderId)
        {
            string fileName = Request["qqfile"];
            // The extension is the text after the last dot; for "photo.png" it is "png", and a
            // name with no dot becomes its own extension because LastIndexOf returns -1.
            string fileExtension = fileName.Substring(fileName.LastIndexOf('.') + 1);
            // The document id is fixed per folder, "<folderId>.image", so each upload for a folder
            // is stored under the same id.
            TorveNor.ServiceLayer.Services.Document.Document doc = new TorveNor.ServiceLayer.Services.Document.Document()
            {
                EntityFolderID = folderId,
                DocumentName = fileName,
                DocumentType = fileExtension,
                DocumentID = string.Format("{0}.image", folderId),
            };

            // The buffer is sized to the whole request stream, so the body is loaded into memory
            // in one piece.
            byte[] Content = new byte[Request.InputStream.Length];
            long length = Request.InputStream.Read(Content, 0, (int)Request.InputStream.Length);
            FileData fileData = new FileData();
            fileData.Contents = Content;
            fileData.FileName = fileName;
            TorveNor.ServiceLayer.Services.Document.DocumentServiceClient client = new TorveNor.ServiceLayer.Services.Document.DocumentServiceClient();
            client.AddDocumentInFolder(UserContextHolder.GetCurrentUserContext(), doc, fileData);

            return Json("success");
        }



        /// <summary>
        /// Returns [height, width, top offset, left offset] for an image fitted inside a parent
        /// box, all as strings.
        /// </summary>
        public JsonResult GetImageSize(string image, string parentheight, string parentWidth)
        {
            List<string> lstImageSize = new List<string>();
            byte[] imgBytes = Convert.FromBase64String(image);
            // Parent sizes are parsed as decimals and rounded to integers, so "300.4" becomes 300.
            // HtmlHelperExtensions.GetImageSize works out the fitted size.
            Size imgSize = HtmlHelperExtensions.GetImageSize(imgBytes, Convert.ToInt32(Convert.ToDecimal(parentWidth)), Convert.ToInt32(Convert.ToDecimal(parentheight)));
            lstImageSize.Add(imgSize.Height.ToString());
            lstImageSize.Add(imgSize.Width.ToString());
            // The offsets center the image: a 300-high parent and a 200-high image give (300 -
            // 200) / 2 = 50. Integer division drops any half pixel.
            lstImageSize.Add(((Convert.ToInt32(Convert.ToDecimal(parentheight)) - imgSize.Height) / 2).ToString());
            lstImageSize.Add(((Convert.ToInt32(Convert.ToDecimal(parentWidth)) - imgSize.Width) / 2).ToString());
            return Json(lstImageSize.ToArray(), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Returns the document as a data URI string that the client can set straight into an img
        /// element's src.
        /// </summary>
        public string GetImageViewerSilverPartImageSRC(string documentID)
        {
            TorveNor.ServiceLayer.Services.Document.DocumentServiceClient client = new TorveNor.ServiceLayer.Services.Document.DocumentServiceClient();

            TorveNor.Data.DataTypes.FileData filedata = client.GetDocumentDataAsPng(UserContextHolder.GetCurrentUserContext(), documentID);
            byte[] bytes = filedata.Contents;
            string imageData = System.Convert.ToBase64String(bytes);
            return string.Format("data:image/jpeg;base64,{0}", imageData);
        }
        #endregion
        #region  ApprovalAdvancedSettings
        /// <summary>
        /// Gathers matching users, then groups, then relations into one list, so results keep that
        /// order.
        /// </summary>
        public JsonResult GetApprovalList(string criteria)
        {
            // Blank or whitespace criteria return null without querying any service.
            if (string.IsNullOrWhiteSpace(criteria))
                return null;
            var lstAproover = new List<Approver>();
            TorveNor.ServiceLayer.Utilities.AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();
            TorveNor.ServiceLayer.Services.Accounts.AccountServiceClient accountClient = new TorveNor.ServiceLayer.Services.Accounts.AccountServiceClient();
            TorveNor.ServiceLayer.Services.Accounts.AccountSearchReturn accountResult = accountClient.SearchAccounts(userContext, criteria, null, null,10);
            // Each search result is checked for null and for a null identifier array before its
            // names are added, so a missing result only skips that category.
            if (accountResult != null)
            {
                if (accountResult.AccountIdentifiers != null)
                {
                    if (accountResult.AccountIdentifiers.Length > 0)
                    {
                        foreach (TorveNor.ServiceLayer.Services.Accounts.AccountIdentifier item in accountResult.AccountIdentifiers)
                        {
                            // Only the name and a type label are returned; the labels match the
                            // strings that GetApproverType maps back.
                            lstAproover.Add(new Approver { ApproverType = "User", ApproverName = item.Name });
                        }
                    }

                }
            }
            TorveNor.ServiceLayer.Services.Groups.GroupServiceClient groupClient = new TorveNor.ServiceLayer.Services.Groups.GroupServiceClient();
            TorveNor.ServiceLayer.Services.Groups.GroupSearchReturn groupResult = groupClient.SearchGroups(userContext, criteria,10);

            if (groupResult != null)
            {
                if (groupResult.GroupIdentifiers != null)
                {
                    if (groupResult.GroupIdentifiers.Length > 0)
                    {
                        foreach (TorveNor.ServiceLayer.Services.Groups.GroupIdentifier item in groupResult.GroupIdentifiers)
                        {
                            lstAproover.Add(new Approver { ApproverType = "Group", ApproverName = item.Name });
                        }
                    }

                }
            }
            TorveNor.ServiceLayer.Services.Relations.RelationServiceClient relationClient = new TorveNor.ServiceLayer.Services.Relations.RelationServiceClient();
            TorveNor.ServiceLayer.Services.Relations.RelationSearchReturn relationResult = relationClient.SearchRelations(userContext, criteria, 10);

            if (relationResult != null)
            {
                if (relationResult.RelationIdentifiers != null)
                {
                    if (relationResult.RelationIdentifiers.Length > 0)
                    {
                        foreach (TorveNor.ServiceLayer.Services.Relations.RelationIdentifier item in relationResult.RelationIdentifiers)
                        {
                            lstAproover.Add(new Approver { ApproverType = "Relation", ApproverName = item.Name });
                        }
                    }

                }
            }

            return Json(lstAproover, JsonRequestBehavior.AllowGet);

        }


        /// <summary>
        /// Ensures the approval level at the given index exists, adding at most one new empty
        /// ApprovalData at the end.
        /// </summary>
        public void CreateControlInContext(string contextId, string approvalControlLevel)
        {
            TorveNor.ServiceLayer.Services.Approvals.ApprovalChain approvalChainInContex = DynamicObjectContextProvider.GetRegisteredObject(contextId) as TorveNor.ServiceLayer.Services.Approvals.ApprovalChain;

            TorveNor.ServiceLayer.Services.Approvals.ApprovalData[] approvalDataInfo = null;
            // A chain with no levels gets a one-element array whatever index was asked for.
            if (approvalChainInContex.Levels == null)
            {
                System.Array.Resize(ref approvalDataInfo, 1);
                approvalDataInfo[0] = new TorveNor.ServiceLayer.Services.Approvals.ApprovalData();


            }
            else
            {
                approvalDataInfo = approvalChainInContex.Levels;
                // If the index is already inside the array nothing changes; otherwise one level is
                // appended. With 2 levels, index "2" grows the array to 3 with a new level at
                // index 2, while index "1" leaves it as is.
                if (!(approvalDataInfo.Length > int.Parse(approvalControlLevel)))
                {
                    System.Array.Resize(ref approvalDataInfo, approvalChainInContex.Levels.Length + 1);
                    approvalDataInfo[approvalChainInContex.Levels.Length] = new TorveNor.ServiceLayer.Services.Approvals.ApprovalData();
                }

            }

            // The chain is written back and re-registered so the stored context object holds the
            // new Levels array.
            approvalChainInContex.Levels = approvalDataInfo;
            // Lookup uses the full context id, but registration uses the id with
            // "DynamicContextID_" removed; every approval action here keeps this pairing.
            DynamicObjectContextProvider.UnRegisterDynamicObjectContext(contextId.Replace("DynamicContextID_", string.Empty));
            DynamicObjectContextProvider.RegisterDynamicObjectContext(approvalChainInContex, contextId.Replace("DynamicContextID_", string.Empty));
        }
        /// <summary>
        /// Removes the level at the given index by filtering, so later levels shift down by one. An
        /// index outside the array leaves the levels unchanged.
        /// </summary>
        public void DeleteControlInContext(string contextId, string approvalControlLevel)
        {
            TorveNor.ServiceLayer.Services.Approvals.ApprovalChain approvalChainInContex = DynamicObjectContextProvider.GetRegisteredObject(contextId) as TorveNor.ServiceLayer.Services.Approvals.ApprovalChain;
            approvalChainInContex.Levels = approvalChainInContex.Levels.Where((lvl, indx) => indx != Convert.ToInt32(approvalControlLevel)).ToArray();
            DynamicObjectContextProvider.UnRegisterDynamicObjectContext(contextId.Replace("DynamicContextID_", string.Empty));
            DynamicObjectContextProvider.RegisterDynamicObjectContext(approvalChainInContex, contextId.Replace("DynamicContextID_", string.Empty));
        }
        /// <summary>
        /// Adds an approver to the level picked by approvalControlLevel; approvalLevel is the
        /// position the client expects the new approver to take.
        /// </summary>
        public void AddApprovalInContext(string contextId, string approverName, string approverType, string approvalLevel, string approvalControlLevel)
        {
            TorveNor.ServiceLayer.Services.Approvals.ApprovalChain approvalChainInContex = DynamicObjectContextProvider.GetRegisteredObject(contextId) as TorveNor.ServiceLayer.Services.Approvals.ApprovalChain;
            TorveNor.ServiceLayer.Services.Approvals.ApproverInfo[] approverInfo = null;
            // A level with no approvers gets a one-element array holding the new approver,
            // whatever approvalLevel was.
            if (approvalChainInContex.Levels[int.Parse(approvalControlLevel)].Approvers == null)
            {
                System.Array.Resize(ref approverInfo, 1);
                approverInfo[0] = new TorveNor.ServiceLayer.Services.Approvals.ApproverInfo() { Name = approverName, Type = this.GetApproverType(approverType) };
            }
            else
            {
                approverInfo = approvalChainInContex.Levels[int.Parse(approvalControlLevel)].Approvers;
                // The approver is appended only when approvalLevel is not already a valid index:
                // with 2 approvers, "2" appends at index 2, while "0" or "1" adds nothing.
                if (!(approverInfo.Length > int.Parse(approvalLevel)))
                {
                    System.Array.Resize(ref approverInfo, approvalChainInContex.Levels[int.Parse(approvalControlLevel)].Approvers.Length + 1);
                    approverInfo[approvalChainInContex.Levels[int.Parse(approvalControlLevel)].Approvers.Length] = new TorveNor.ServiceLayer.Services.Approvals.ApproverInfo() { Name = approverName, Type = this.GetApproverType(approverType) };
                }

            }

            // The level's approver array is replaced in place on the chain before the chain is
            // re-registered.
            approvalChainInContex.Levels[int.Parse(approvalControlLevel)].Approvers = approverInfo;
            DynamicObjectContextProvider.UnRegisterDynamicObjectContext(contextId.Replace("DynamicContextID_", string.Empty));
            DynamicObjectContextProvider.RegisterDynamicObjectContext(approvalChainInContex, contextId.Replace("DynamicContextID_", string.Empty));
        }

        /// <summary>
        /// Removes the approver at approvalLevel from the chosen level; later approvers move up one
        /// place, and an out-of-range index changes nothing.
        /// </summary>
        public void RemoveApprovalInContext(string contextId, string approvalLevel, string approvalControlLevel)
        {
            TorveNor.ServiceLayer.Services.Approvals.ApprovalChain approvalChainInContex = DynamicObjectContextProvider.GetRegisteredObject(contextId) as TorveNor.ServiceLayer.Services.Approvals.ApprovalChain;
            TorveNor.ServiceLayer.Services.Approvals.ApproverInfo[] approverInfo = approvalChainInContex.Levels[int.Parse(approvalControlLevel)].Approvers;
            approverInfo = approverInfo.Where((approover, indx) => indx != Convert.ToInt32(approvalLevel)).ToArray();
            approvalChainInContex.Levels[int.Parse(approvalControlLevel)].Approvers = approverInfo;
            DynamicObjectContextProvider.UnRegisterDynamicObjectContext(contextId.Replace("DynamicContextID_", string.Empty));
            DynamicObjectContextProvider.RegisterDynamicObjectContext(approvalChainInContex, contextId.Replace("DynamicContextID_", string.Empty));
        }
        /// <summary>
        /// Maps the "User", "Group" and "Relation" labels from GetApprovalList to ApproverType; any
        /// other string, including null, becomes User.
        /// </summary>
        private TorveNor.ServiceLayer.Services.Approvals.ApproverType GetApproverType(string approverType)
        {
            switch (approverType)
            {
                case "User":
                    return TorveNor.ServiceLayer.Services.Approvals.ApproverType.User;
                case "Group":
                    return TorveNor.ServiceLayer.Services.Approvals.ApproverType.Group;
                case "Relation":
                    return TorveNor.ServiceLayer.Services.Approvals.ApproverType.Relation;
            }
            return TorveNor.ServiceLayer.Services.Approvals.ApproverType.User;
        }
        //Advanced pop up
        public ActionResult GetApprovalAdvancedPopupData(string contextId, string approvalControlLevel)
        {
            ViewData["contextId"] = contextId;
            string[] approvalChainContextIds = contextId.Split('$')[0].Split(',');
            string propertyData = contextId.Split('$')[1].Replace(" ", "");
            string[] approvalDataContextIdAndDescription = propertyData.Split(',');
            ViewData["approvalControlLevel"] = approvalControlLevel;
            TorveNor.ServiceLayer.Services.Approvals.ApprovalChain approvalChainData = DynamicObjectContextProvider.GetRegisteredObject(approvalDataContextIdAndDescription[0]) as TorveNor.ServiceLayer.Services.Approvals.ApprovalChain;
            // The level is read by index here, so approvalControlLevel must already be inside
            // Levels.
            TorveNor.ServiceLayer.Services.Approvals.ApprovalData approvalData = approvalChainData.Levels[int.Parse(approvalControlLevel)];
            TorveNor.Design.Form.FormEditServiceClient formEditService = new TorveNor.Design.Form.FormEditServiceClient();
            TorveNor.ServiceLayer.Utilities.AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();
            // The edited object is fetched from the form edit service using the text before '$',
            // and its output value must be an ApprovalData for the cast to succeed.
            TorveNor.ServiceLayer.Services.ContextData.DataPair dataPair = formEditService.GetEditedObject(userContext, contextId.Split('$')[0]);
            TorveNor.ServiceLayer.Services.Approvals.ApprovalData updateApprovalData = (TorveNor.ServiceLayer.Services.Approvals.ApprovalData)dataPair.OutputValue;
            // The edited data replaces the whole level, so values set in the advanced popup take
            // over from the chain's stored level.
            approvalChainData.Levels[int.Parse(approvalControlLevel)] = updateApprovalData;
            DynamicObjectContextProvider.UnRegisterDynamicObjectContext(approvalDataContextIdAndDescription[0].Replace("DynamicContextID_", ""));
            DynamicObjectContextProvider.RegisterDynamicObjectContext(approvalChainData, approvalDataContextIdAndDescription[0].Replace("DynamicContextID_", ""));
            // The reply is "<level>#<HowManyApprovers>", for example "1#" followed by that value's
            // string form, so the client can tell which level was updated.
            var returndata = approvalControlLevel + "#" +System.Convert.ToString(updateApprovalData.HowManyApprovers);
            return Json(returndata, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns only the partial view for the relation entity picker; no data is loaded here.
        /// </summary>
        public ActionResult GetRelationEntityPickerContent()
        {
            return PartialView("_RelationEntityPickerContent");
        }
        /// <summary>
        /// Reads the level at the given index, writes it back and re-registers the chain under the
        /// id without the prefix; the index must already exist in Levels.
        /// </summary>
        public void SaveApprovalDataInContext(string contextId, string approvalControlLevel)
        {
            TorveNor.ServiceLayer.Services.Approvals.ApprovalChain approvalChainData = DynamicObjectContextProvider.GetRegisteredObject(contextId) as TorveNor.ServiceLayer.Services.Approvals.ApprovalChain;
            TorveNor.ServiceLayer.Services.Approvals.ApprovalData approvalData = approvalChainData.Levels[int.Parse(approvalControlLevel)];
            approvalChainData.Levels[int.Parse(approvalControlLevel)] = approvalData;
            DynamicObjectContextProvider.UnRegisterDynamicObjectContext(contextId.Replace("DynamicContextID_", ""));
            DynamicObjectContextProvider.RegisterDynamicObjectContext(approvalChainData, contextId.Replace("DynamicContextID_", ""));

        }
        /// <summary>
        /// Sets the level's HowManyApprovers from the client's string through GetHowManyApprovers,
        /// then re-registers the chain as the other approval actions do.
        /// </summary>
        public void SaveApprovalTypeInContext(string contextId, string approvalControlLevel, string howManyApprovers)
        {
            TorveNor.ServiceLayer.Services.Approvals.ApprovalChain approvalChainData = DynamicObjectContextProvider.GetRegisteredObject(contextId) as TorveNor.ServiceLayer.Services.Approvals.ApprovalChain;
            approvalChainData.Levels[int.Parse(approvalControlLevel)].HowManyApprovers = GetHowManyApprovers(howManyApprovers);
            DynamicObjectContextProvider.UnRegisterDynamicObjectContext(contextId.Replace("DynamicContextID_", ""));
            DynamicObjectContextProvider.RegisterDynamicObjectContext(approvalChainData, contextId.Replace("DynamicContextID_", ""));

        }


        #endregion
        #endregion


    }
}
