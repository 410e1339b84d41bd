/*
 * Controller actions that describe how to call a flow, page or report through its generated
 * service or REST API, and that build shareable run URLs for flows and pages. The View actions
 * fill a model, including the user's named sessions, for a dialog. The dialog posts back to
 * RenderAPIService or the Generate actions. RenderAPIService turns the chosen credential mode into
 * user/password or session values and hands off to DescribeRuleOrFlow, which renders a partial
 * view of URLs and sample payloads. The Generate actions resolve a session value, add
 * display-type, restart, instance and embed options, and return the URL or an error message as
 * JSON.
 */
using Decisions.Web.Mvc.Host.Areas.HtmlPage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Decisions.Web.LegacyClient;
using Decisions.Web.Mvc.Host.Models;
using Decisions.Web.Security;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Utilities;

namespace Decisions.Web.Mvc.Host.Controllers
{
    public partial class ActionController : Controller
    {
        [Authorize]
        public ActionResult ViewServiceCallAPI(string folderId, string elementName, string endpoint, string elementType)
        {
            // Builds the model for the API description dialog from the route values and the
            // element's stored registration.
            ViewServiceCallAPI apiModel = new ViewServiceCallAPI();

            apiModel.FolderId = folderId;
            apiModel.ElementName = elementName;
            apiModel.EndPoint = endpoint;
            // Enum.Parse throws if elementType is null or is not an ElementType member name;
            // IsReport below comes from this parameter, not from the registration.
            var elemType = (ElementType)System.Enum.Parse(typeof(ElementType), elementType);
            var cssc = new ConfigurationStorageServiceClient();
            var userContext = UserContextHolder.GetCurrentUserContext();
            var elemRegistrations = cssc.FindConfigurationsInFolderByName(userContext, folderId, elementName);
            // Several registrations can share a name in one folder; the first one tagged Flow,
            // Page or Report is used.
            var elemRegistration = elemRegistrations.FirstOrDefault(s => s.ElementAttribute.Any(p => p == ElementType.Flow || p == ElementType.Page || p==ElementType.Report));

            if (elemRegistration == null) throw new Exception("Invalid Elementregistration type.");

            var namedSessionService = new NamedSessionServiceClient();
            var namedSession = namedSessionService.GetAllNamedSession(userContext);
            apiModel.ShouldGenerateService = elemRegistration.ShouldGenarateService;
            // A null result from the named session service becomes an empty list; each entry pairs
            // the session Id with its EntityName.
            apiModel.NamedSessions = (namedSession ?? new NamedSession[]{}).Select(s => new KeyValuePair<string, string>(s.Id, s.EntityName)).ToArray();
            if (elemType == ElementType.Report)
                apiModel.IsReport = true;

            // The instance name is passed to the view only when the request carries a non-empty
            // value.
            if (!string.IsNullOrEmpty(Request["InstanceName"]))
            {
                ViewBag.InstanceName = Request["InstanceName"];
            }
            return View(apiModel);
        }
        [Authorize]
        public ActionResult RenderAPIService(ViewServiceCallAPI model)
        {
            // Normalises the credential mode before describing the element; an unrecognised mode
            // passes through unchanged.
            switch (model.Credential)
            {
                case "UserId/PW":
                    // The caller gets a JSON message instead of the partial view when either field
                    // is empty.
                    if (string.IsNullOrEmpty(model.UserID) || string.IsNullOrEmpty(model.Password))
                        return Json("Please Enter UserId and Password", JsonRequestBehavior.AllowGet);
                    break;
                case "Guest":
                    model.UserID = "Guest";
                    model.Password = "guest";
                    break;
                case "Named Session(list)":
                    // Named sessions are marked with an "NS-" prefix, so a selected value "abc"
                    // becomes "NS-abc".
                    model.SessionValue = "NS-" + model.SessionValue;
                    break;
                case "Login":
                    // Login mode shows placeholder text rather than real credentials.
                    model.UserID = "User's Valid userId";
                    model.Password = "User's Valid password";
                    break;
            }
            return DescribeRuleOrFlow(model);
        }
        
        [Authorize]
        public ActionResult DescribeRuleOrFlow(ViewServiceCallAPI apiModel)
        {
            if (string.IsNullOrEmpty(apiModel.FolderId)) throw new ArgumentNullException("folderId");
            if (string.IsNullOrEmpty(apiModel.ElementName)) throw new ArgumentNullException("elementName");

            var cssc = new ConfigurationStorageServiceClient();
            var userContext = UserContextHolder.GetCurrentUserContext();
            var elemRegistrations = cssc.FindConfigurationsInFolderByName(userContext, apiModel.FolderId, apiModel.ElementName);
            var elemRegistration = elemRegistrations.FirstOrDefault(s => s.ElementAttribute.Any(p => p == ElementType.Flow || p == ElementType.Page || p==ElementType.Report));

            // HTML-encoded tag pieces are passed to the XML helpers below; the JSON path passes
            // null in their place.
            string endTag = HttpUtility.HtmlEncode("</");
            string endTagClose = HttpUtility.HtmlEncode(">");
            string startTag = HttpUtility.HtmlEncode("<");
            // The default instance name is replaced by a non-empty InstanceName request value; it
            // is used only for the report run service URL.
            var instanceName = "Decisions.CONTROLINSTANCE";
            if (!string.IsNullOrEmpty(Request["InstanceName"]))
            {
                instanceName = Request["InstanceName"];
            }

            if (elemRegistration == null) throw new Exception("Invalid Elementregistration type.");
            DescribeRuleORFlowModel model = new DescribeRuleORFlowModel();
            model.ElementName = elemRegistration.Name;
            // If the registration carries more than one of the three types, the first one in its
            // attribute list decides which URLs are built.
            model.ElementType = elemRegistration.ElementAttribute.FirstOrDefault(p => p == ElementType.Flow || p == ElementType.Page|| p==ElementType.Report);
            // getting element input type description
            var elementInputTypeDescription = cssc.GetElementInputTypeDescription(userContext, elemRegistration.ComponentRegistrationId);
            var elementOutputTypeDescription = cssc.GetElementOutputTypeDescription(userContext, elemRegistration.ComponentRegistrationId);

            // Only the exact string "REST" selects the REST branch; any other DisplayType,
            // including null, gets the generated-service description.
            if (apiModel.DisplayType == "REST")
            {
                model.AllowRestAPICall = elemRegistration.AllowRESTAPICalls;
                model.ParametersAndTypes = GetParameters(elemRegistration);
                string fullPathForApi = GetFullPathForApi(apiModel.FolderId, apiModel.ElementName);
                // IsComplex stays at its default when the element has no input type description.
                if (elementInputTypeDescription != null)
                    model.IsComplex = elementInputTypeDescription.TypeDescription.Any(s => s.IsComplexType);

                // SelectedRestData chooses one format; a value other than the XML, JSON or "Raw"
                // options leaves all format-specific fields unset.
                if (apiModel.SelectedRestData == XML_OUTPUT)
                {
                    model.XmlString = GetXml(elementInputTypeDescription, startTag, endTagClose, endTag);

                    // Each format gets two GET URLs, one without and one with authentication (the
                    // last argument), built from the same input descriptions.
                    model.XmlGetUrl = GetUrlByDataDescriptions(elementInputTypeDescription, fullPathForApi, false, apiModel, "xml", false);
                    model.XmlAuthUrl = GetUrlByDataDescriptions(elementInputTypeDescription, fullPathForApi, false, apiModel, "xml", true);
                    model.OutputXml = GetOutcomeSenarios(elementOutputTypeDescription, model.ElementType, XML_OUTPUT, startTag, endTagClose, endTag);
                }
                else if (apiModel.SelectedRestData == JSON_OUTPUT)
                {
                    model.JsonString = GetJsonString(elementInputTypeDescription);
                    model.JsonGetUrl = GetUrlByDataDescriptions(elementInputTypeDescription,
                        fullPathForApi, false, apiModel, "json", false);
                    model.JsonAuthUrl = GetUrlByDataDescriptions(elementInputTypeDescription,
                        fullPathForApi, false, apiModel, "json", true);
                    model.OutputJson = GetOutcomeSenarios(elementOutputTypeDescription, model.ElementType, JSON_OUTPUT, null, null, null);
                }
                else if (apiModel.SelectedRestData == "Raw")
                {
                    model.RawGetUrl = GetUrlByDataDescriptions(elementInputTypeDescription, fullPathForApi, false, apiModel, "Raw", false);
                    model.RawAuthUrl = GetUrlByDataDescriptions(elementInputTypeDescription, fullPathForApi, false, apiModel, "Raw", true);
                }
                // Reports always get Excel and CSV download URLs, whatever format was selected.
                if (model.ElementType == ElementType.Report)
                {
                    model.ExcelGetUrl = GetUrlByDataDescriptions(elementInputTypeDescription, fullPathForApi, false, apiModel, "excel", false);
                    model.CsvGetUrl = GetUrlByDataDescriptions(elementInputTypeDescription, fullPathForApi, false, apiModel, "csv", false);
                }

                // The POST URL is built in every REST case and takes no format argument.
                model.PostUrl = GetUrlByDataDescriptions(elementInputTypeDescription, fullPathForApi, true, apiModel, null, false);
                // The placeholder credentials are set after the URLs above are built, so those
                // URLs do not contain them.
                if (apiModel.Credential == "Login")
                {
                    apiModel.UserID = "valid userid";
                    apiModel.Password = "valid password";
                }
            }
            else
            {
                model.AllowServiceCall = elemRegistration.ShouldGenarateService;
                if (elemRegistration.ElementAttribute.Contains(ElementType.Report))
                {
                    model.ReportRunServiceURL = string.Format("{0}/{1}/ReportRunService", this.GetBaseUri(), instanceName);
                }
                if (elemRegistration.ShouldGenarateService)
                {
                    // The generated service name and endpoint reach the view only when the service
                    // is enabled and has a name.
                    if (elemRegistration.GenratedServiceName != null)
                    {
                        ViewBag.GenratedServiceName = elemRegistration.GenratedServiceName;
                        ViewBag.Endpoint = apiModel.EndPoint;
                    }
                }
            }
            ViewBag.DisplayType = apiModel.DisplayType;
            ViewBag.RestData = apiModel.SelectedRestData;
            ViewBag.Credential = apiModel.Credential;
            return PartialView("DescribeRuleOrFlow", model);

        }
        
        /// <summary>
        /// Prepares the dialog for copying a flow run URL, carrying the flow identity and the
        /// user's named sessions.
        /// </summary>
        [Authorize]
        public ActionResult CopyRunFlowUrl(string flowId, string editingContext, string folderId, string alias)
        {

            CopyFlowUrlModel model = new CopyFlowUrlModel();
            model.FlowId = flowId;
            model.EditingContext = editingContext;
            model.FolderId = folderId;
            model.Alias = alias;

            var namedSessionService = new NamedSessionServiceClient();
            var namedSessions = namedSessionService.GetAllNamedSession(UserContextHolder.GetCurrentUserContext());
            model.NamedSessions = (namedSessions ?? new NamedSession[] { })
                .Select(s => new KeyValuePair<string, string>(s.Id, s.EntityName)).ToArray();

            return View(model);
        }
        
        [Authorize]
        public JsonResult GenerateRunFlowUrl(CopyFlowUrlModel model)
        {
            // Guest mode obtains a real session for the guest account and embeds its session value
            // in the URL.
            if (model.Credential == "Guest")
            {
                var service = new TorveNor.ServiceLayer.Services.Accounts.AccountServiceClient();
                SessionUserContext sessionUserContext = service.GetSessionUserContext("Guest", "guest");
                model.SessionValue = sessionUserContext.SessionValue;
            }
            if (model.Credential == "UserId/PW")
            {
                if (string.IsNullOrEmpty(model.UserID) || string.IsNullOrEmpty(model.Password))
                {
                    return Json("Please Enter UserId or Password", JsonRequestBehavior.AllowGet);
                }
                else
                {
                    // Any failure while logging in is reported as invalid credentials, and no URL
                    // is produced.
                    try
                    {
                        var userCredential = new PasswordCredentialsUserContext() { UserID = model.UserID, Password = model.Password };
                        var userDetails = new TorveNor.ServiceLayer.Services.Accounts.AccountServiceClient();
                        SessionUserContext sessionUserContext = userDetails.LoginUser(userCredential);
                        model.SessionValue = sessionUserContext.SessionValue;
                    }
                    catch (Exception)
                    {
                        return Json("Invalid UserId/Password", JsonRequestBehavior.AllowGet);
                    }
                }
            }
            // With the "Specify" size type, NaN in either dimension stops generation; other size
            // types skip this check.
            if(model.SelectedSizeType == "Specify")
            {
                   if(double.IsNaN(model.Height) || double.IsNaN(model.Width))
                    {
                        return Json("Please specify height or width", JsonRequestBehavior.AllowGet);
                    }
                    
            }
        


            // As in RenderAPIService, a named session value is marked by an "NS-" prefix.
            if (model.Credential == "Named Session(list)" && !string.IsNullOrEmpty(model.SessionValue))
            {
                if (!string.IsNullOrEmpty(model.SessionValue))
                    model.SessionValue = "NS-" + model.SessionValue; 
            }

            string baseUri = Helper.GetBaseUri();

            // An alias URL is built from the alias and editing context only; display type and
            // session value go into the URL only on the flow-id path.
            string flowUrl = model.Alias == null ? RunFlowActionHandler.GetRunRelativeUrlByFlowId(model.FlowId, model.EditingContext, model.DisplayType, model.SessionValue) :
                RunFlowActionHandler.GetRunRelativeUrlByAlias(model.Alias,model.EditingContext);
            // The display type picks a base path prefix: "Silverlight" adds "/sl", "HTML" adds
            // "/h", and other values leave the base unchanged.
            switch (model.DisplayType)
            {
                case "Silverlight":
                    baseUri += "/sl";
                    break;
                case "HTML":
                    baseUri += "/h";
                    break;
            }

            string fullUri = string.Format("{0}/{1}", baseUri, flowUrl);
            var finalUrl = fullUri;
            // Extra options are joined with "&", after any query the relative URL already has.
            if (model.AutoRestartOnComplete)
            {
                finalUrl = string.Format("{0}&AutoRestart={1}", finalUrl, true);
            }

            if (!string.IsNullOrEmpty(Request["InstanceName"]))
            {
                var instanceName = Request["InstanceName"];
                // The instance name is URL-encoded because it comes straight from the request.
                finalUrl = string.Format("{0}&{1}={2}", finalUrl, "InstanceName", HttpUtility.UrlEncode(instanceName));
            }
            
            var sizeString = "";
            // For website embedding, the URL is wrapped in an embed tag, with both attributes
            // HTML-attribute-encoded.
            if (model.EmbedType == "Website")
            {
                if (model.SelectedSizeType == "Specify")
                {
                    // Example: Height 300 and Width 400 give "height:300px; width:400px".
                    sizeString = "height:" + model.Height + "px; width:" + model.Width + "px";
                }
                else if (model.SelectedSizeType == "Maximum")
                {
                    // "Maximum" fills the container; any other size type leaves the style empty.
                    sizeString = "height:100%; width:100%";
                }
                finalUrl = string.Format("<embed src=\"{0}\" style=\"{1}\"></embed>", HttpUtility.HtmlAttributeEncode(finalUrl), HttpUtility.HtmlAttributeEncode(sizeString));
            }

            return Json(finalUrl, JsonRequestBehavior.AllowGet);
        }



        [Authorize]
        public ActionResult CopyPageAndReportUrl(string entityId, string folderId, string elementType)
        {
            // Prepares the copy-URL dialog for a page or report.
            var model = new CopyPageAndReportUrlModel { FolderId = folderId, EntityId = entityId };

            model.Heading = "Copy Page Url";
            // Only "report", in any letter case, switches the heading.
            if (elementType.Equals("report", StringComparison.OrdinalIgnoreCase))
            {
                model.Heading = "Copy Report Url";
            }

            var namedSessionService = new NamedSessionServiceClient();
            var namedSessions = namedSessionService.GetAllNamedSession(UserContextHolder.GetCurrentUserContext());
            model.NamedSessions = (namedSessions ?? new NamedSession[] { })
                .Select(s => new KeyValuePair<string, string>(s.Id, s.EntityName)).ToArray();
            return View(model);
        }

        [Authorize]
        public JsonResult GeneratePageUrl(CopyPageAndReportUrlModel model)
        {
            string baseUri = Helper.GetBaseUri();
            if (model.Credential == "Guest")
            {
                var service = new TorveNor.ServiceLayer.Services.Accounts.AccountServiceClient();
                SessionUserContext sessionUserContext = service.GetSessionUserContext("Guest", "guest");
                model.SessionValue = sessionUserContext.SessionValue;
            }
            if (model.Credential == "UserId/PW")
            {
                if (string.IsNullOrEmpty(model.UserID) || string.IsNullOrEmpty(model.Password))
                    return Json("Please Enter UserId and Password", JsonRequestBehavior.AllowGet);
                else
                {
                    try
                    {
                        var userCredential = new PasswordCredentialsUserContext() {UserID = model.UserID, Password = model.Password};
                        var userDetails = new TorveNor.ServiceLayer.Services.Accounts.AccountServiceClient();
                        SessionUserContext sessionUserContext = userDetails.LoginUser(userCredential);
                        model.SessionValue = sessionUserContext.SessionValue;
                    }
                    catch (Exception)
                    {
                        return Json("Invalid UserId/Password", JsonRequestBehavior.AllowGet);
                    }
                }
            }

            // Unlike the flow path, the selected named session is resolved through the named
            // session service rather than given an "NS-" prefix.
            if (model.Credential == "Named Session(list)")
            {
                if (!string.IsNullOrEmpty(model.SessionValue))
                {
                    var namedSession = new NamedSessionServiceClient();
                    model.SessionValue = namedSession.GetSessionIdByValue(UserContextHolder.GetCurrentUserContext(), model.SessionValue);
                }
            }

            var folderService = ServiceHolder.FolderServiceClient;
            var userContext = UserContextHolder.GetCurrentUserContext();
            // The folder path is used only for HTML display, as a "Path/{folderPath}/" prefix on
            // the relative URL.
            string folderPath = folderService.GetFolderPath(userContext, model.FolderId);

            var configService = new ConfigurationStorageServiceClient();
            // The stored configuration's name is passed to the relative URL builder as the file
            // name.
            string fileName = configService.GetByID(userContext, model.EntityId).Name;

            string relativeUri =
                RunPageActionHandler.GetRunRelativeUrlByPageId(model.SessionValue,
                    model.EntityId, model.DisplayType, model.FolderId, fileName);
            if (model.DisplayType == "HTML")
            {
                relativeUri = string.Format("Path/{0}/{1}", folderPath, relativeUri);
            }
            string finalUrl = FinalUrl(model, relativeUri);
            return Json(finalUrl, JsonRequestBehavior.AllowGet);
        }
    }
}
