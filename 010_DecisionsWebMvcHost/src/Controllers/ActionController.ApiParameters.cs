/*
 * Builds text for a controller's report-link and service-API pages, and serves the property-grid
 * editor dialogs. GenerateReportUrl picks a session from the chosen credential mode, asks the
 * report handler for a relative run path, and FinalUrl turns it into an absolute link or an embed
 * tag. The XML and JSON sample builders walk an element's type descriptions and write HTML
 * fragments, with 'pad' and 'cl' spans for layout and "//of type" notes for each value. GetXml and
 * GetJsonString wrap those bodies in an opening and closing block, and GetUrlByDataDescriptions
 * builds the matching RunService call URL. The editor actions talk to the context provider service
 * and render the PropertyGridView partial.
 */
namespace Decisions.Web.Mvc.Host.Controllers
{
    using Decisions.Web.Mvc.Host.Models;
    using Decisions.Web.Mvc.Host.Models.PropertyGrid;
    using TorveNor;
    using TorveNor.Design.Flow.Mapping;
    using TorveNor.Design.Properties;
    using TorveNor.Security;
    using TorveNor.ServiceLayer;
    using TorveNor.ServiceLayer.Services.Accounts;
    using TorveNor.ServiceLayer.Services.ConfigurationStorage;
    using TorveNor.ServiceLayer.Services.ConfigurationStorage.Permissions;
    using TorveNor.ServiceLayer.Services.ContextData;
    using TorveNor.ServiceLayer.Services.Folder;
    using TorveNor.ServiceLayer.Utilities;
    using TorveNor.Utilities;
    using Decisions.Web.Security;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.Text;
    using System.Web;
    using System.Web.Mvc;
    using TorveNor.Utilities.Cache;
    using System.Web.UI.WebControls;
    using TorveNor.Preferences;
    using TorveNor.ServiceLayer.Utilities.WebUtilities;
    using TorveNor.Data.ORMapper;
    using TorveNor.Data.ORMapper.QueryEngine.Configuration;
    using System.Xml;

    public partial class ActionController : Controller
    {
        #region ContentMethods

        /// <summary>
        /// Every response is a JSON string. Validation and login failures return a message and
        /// successful calls return the URL, so the client tells them apart only by the text.
        /// </summary>
        [Authorize]
        public JsonResult GenerateReportUrl(CopyPageAndReportUrlModel model)
        {
            // Guest mode logs in with the fixed GUEST account and uses that account's session
            // value.
            if (model.Credential == "Guest")
            {
                AccountServiceClient accountClient = new AccountServiceClient();
                var guestUserContext = accountClient.GetSessionUserContext("GUEST", "guest");
                model.SessionValue = guestUserContext.SessionValue;
            }
            // UserId/PW mode needs both fields. A login that throws for any reason is reported as
            // invalid credentials, not as the underlying error.
            if (model.Credential == "UserId/PW")
            {
                if ((string.IsNullOrEmpty(model.UserID)) || (string.IsNullOrEmpty(model.Password)))
                {
                    return Json("Please Enter UserId or Password", JsonRequestBehavior.AllowGet);
                }
                try
                {
                    AbstractUserContext passwordUserContext = new PasswordCredentialsUserContext { UserID = model.UserID, Password = model.Password };
                    AccountServiceClient accountClient = new AccountServiceClient();
                    SessionUserContext sessionIdContext = accountClient.LoginUser(passwordUserContext);
                    model.SessionValue = sessionIdContext.SessionValue;
                }
                catch (Exception)
                {
                    return Json("Invalid UserId/Password", JsonRequestBehavior.AllowGet);
                }
            }
            // A "Specify" size needs real numbers, so the request is rejected if either Height or
            // Width is NaN.
            if ((model.SelectedSizeType == "Specify") && ((double.IsNaN(model.Height)) || (double.IsNaN(model.Width))))
            {
                return Json("Please specify height or width", JsonRequestBehavior.AllowGet);
            }
            // A named session value gets the "NS-" prefix, so "abc" is sent on as "NS-abc". An
            // empty value is left as it is.
            if (model.Credential == "Named Session(list)")
            {
                if (!string.IsNullOrEmpty(model.SessionValue))
                {
                    model.SessionValue = "NS-" + model.SessionValue;
                }
            }
            // For modes other than Guest and UserId/PW, the session value is whatever the client
            // sent in the model.
            var relativeUrl = RunReportActionHandler.GetRunRelativeUrlByReportId(model.SessionValue, model.EntityId, model.DisplayType, model.FolderId);
            var finalUrl = FinalUrl(model, relativeUrl);
            return Json(finalUrl, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds an absolute link from the base URI, an optional display segment and the relative
        /// run path. When the embed type is Website it wraps the link in an embed tag.
        /// </summary>
        private string FinalUrl(CopyPageAndReportUrlModel model, string relativeUrl)
        {
            var finalUrl = Helper.GetBaseUri();

            // "Silverlight" adds "/sl" and "HTML" adds "/h". Any other display type adds no
            // segment, so the relative path follows the base URI directly.
            switch (model.DisplayType)
            {
                case "Silverlight":
                    finalUrl += "/sl"; break;
                case "HTML":
                    finalUrl += "/h"; break;
            }

            string actualUrl = string.Format("{0}/{1}", finalUrl, relativeUrl);

            // InstanceName is read from the current request, not from the model. It is joined with
            // "&" and escaped as URI data.
            if (!string.IsNullOrEmpty(Request["InstanceName"]))
            {
                string instanceName = Request["InstanceName"];
                actualUrl = string.Format("{0}&{1}={2}", actualUrl, "InstanceName",
                    Uri.EscapeDataString(instanceName));
            }

            string heightWidthProperty = "";
            // For a website embed, a 300 by 200 "Specify" size gives "height:200px; width:300px".
            // Size types other than Specify and Maximum leave the style empty. Both the URL and
            // the style are attribute-encoded before they go into the tag.
            if (model.EmbedType == "Website")
            {
                if (model.SelectedSizeType == "Specify")
                {
                    heightWidthProperty = "height:" + model.Height + "px; width:" + model.Width + "px";
                }
                else if (model.SelectedSizeType == "Maximum")
                {
                    heightWidthProperty = "height:100%; width:100%";
                }
                actualUrl = string.Format("<embed src=\"{0}\" style=\"{1}\"></embed>", HttpUtility.HtmlAttributeEncode(actualUrl), HttpUtility.HtmlAttributeEncode(heightWidthProperty));
            }

            return actualUrl;
        }


        /// <summary>
        /// Maps each input name to its type name, with "[]" added for list inputs, so a list of
        /// String named Items becomes Items -&gt; "String[]". Two inputs with the same name make
        /// Dictionary.Add throw.
        /// </summary>
        private Dictionary<string, string> GetParameters(ElementRegistration element)
        {
            Dictionary<string, string> inputParameters = new Dictionary<string, string>();

            foreach (var dataDescription in element.InputData)
            {
                inputParameters.Add
                    (dataDescription.Name,
                     dataDescription.IsList
                         ?
                     string.Format("{0}[]", dataDescription.Type.Name)
                         : dataDescription.Type.Name);
            }
            return inputParameters;
        }

        /// <summary>
        /// Writes one sample block per output path, using the XML or JSON builder below on that
        /// path's type descriptions. A null array gives an empty string. Only sub-decisions get the
        /// extra wrapper that names each outcome path. Any other outputType value adds nothing.
        /// </summary>
        private string GetOutcomeSenarios(ElementOutputTypeDescription[] outputTypeDescriptions, ElementType elementType, string outputType, string startOfStartTag = null, string endOfStartOrEndTag = null, string endOfStartTag = null)
        {
            if (outputTypeDescriptions == null)
                return string.Empty;

            var outComeString = new StringBuilder();
            ElementInputTypeDescription dataDescriptions;
            foreach (var outputTypeDescription in outputTypeDescriptions)
            {
                // The output path's type descriptions are copied into an input description so the
                // same body builders can serve both inputs and outcomes.
                dataDescriptions = new ElementInputTypeDescription();
                dataDescriptions.TypeDescription = outputTypeDescription.TypeDescriptions;
                if (outputType == XML_OUTPUT)
                {
                    // For a sub-decision, each path is written as an element named after that
                    // path, with the path's data nested inside it.
                    if (elementType == ElementType.SubDecision)
                    {
                        outComeString.Append("<span class = 'pad'>");
                        outComeString.Append(startOfStartTag);
                        outComeString.Append(HttpUtility.HtmlEncode(outputTypeDescription.PathName));
                        outComeString.Append(endOfStartOrEndTag);
                    }
                    outComeString.Append(GetXmlByDataDescription(dataDescriptions, startOfStartTag, endOfStartOrEndTag, endOfStartTag));

                    if (elementType == ElementType.SubDecision)
                    {
                        outComeString.Append(endOfStartTag);
                        outComeString.Append(HttpUtility.HtmlEncode(outputTypeDescription.PathName));
                        outComeString.Append(endOfStartOrEndTag);
                        outComeString.Append("</span>");
                        outComeString.Append("<span class='cl' ></span>");
                    }
                }
                else if (outputType == JSON_OUTPUT)
                {
                    // In JSON mode the path name is HTML-encoded, as in the XML branch.
                    if (elementType == ElementType.SubDecision)
                    {
                        // For a sub-decision, each path becomes its own braced object keyed by the
                        // path name. Objects for several paths are placed side by side with no
                        // comma between them.
                        outComeString.Append('{');
                        outComeString.Append("<span class = 'pad'>");
                        outComeString.Append('"');
                        outComeString.Append(HttpUtility.HtmlEncode(outputTypeDescription.PathName));
                        outComeString.Append('"');
                        outComeString.Append(":");
                    }
                    outComeString.Append(GetJsonByDataDescription(dataDescriptions));
                    if (elementType == ElementType.SubDecision)
                    {
                        outComeString.Append("</span>");
                        outComeString.Append("}");
                        outComeString.Append("<span class='cl' ></span>");
                    }
                }
            }
            return outComeString.ToString();
        }

        /// <summary>
        /// Writes the opening Parameters line and an outputType element with the value Xml. The
        /// three tag pieces are inserted as given, not encoded, so callers supply them in the form
        /// they should be displayed.
        /// </summary>
        private string GetInitialInputParametersXML(string startOfStartTag, string endOfStartOrEndTag, string endOfStartTag)
        {
            var openingTag = new StringBuilder();
            openingTag.Append("<span class='cl' ></span>");
            openingTag.Append(HttpUtility.HtmlEncode("<Parameters>"));
            openingTag.Append("<span class = 'pad'>");
            openingTag.Append(startOfStartTag);
            openingTag.Append("outputType");
            openingTag.Append(endOfStartOrEndTag);
            openingTag.Append("Xml");
            openingTag.Append(endOfStartTag);
            openingTag.Append("outputType");
            openingTag.Append(endOfStartOrEndTag);
            openingTag.Append("</span>");
            openingTag.Append("<span class='cl' ></span>");
            return openingTag.ToString();
        }

        /// <summary>
        /// Opens the JSON sample with a brace and an outputType entry whose value is "Xml". Its
        /// trailing comma separates it from the body entries that follow.
        /// </summary>
        private string GetInitialInputParametersJson()
        {
            var openingTag = new StringBuilder();
            openingTag.Append("{");
            openingTag.Append("<span class='cl' ></span>");
            openingTag.Append("<span class = 'pad'>");
            openingTag.Append('"');
            openingTag.Append("outputType");
            openingTag.Append('"');
            openingTag.Append(":");
            openingTag.Append('"');
            openingTag.Append("Xml");
            openingTag.Append('"');
            openingTag.Append(",");
            openingTag.Append("</span>");
            openingTag.Append("<span class='cl' ></span>");
            return openingTag.ToString();
        }

        /// <summary>
        /// Closes the XML sample that GetInitialInputParametersXML opened. The closing tag is
        /// HTML-encoded so it shows as text.
        /// </summary>
        private string GetEndInputParametersXml()
        {
            var openingTag = new StringBuilder();
            openingTag.Append("<span class='cl' ></span>");
            openingTag.Append(HttpUtility.HtmlEncode("</Parameters>"));
            return openingTag.ToString();
        }

        private string GetEndInputParametersJson()
        {
            var openingTag = new StringBuilder();
            openingTag.Append("}");
            return openingTag.ToString();
        }

        /// <summary>
        /// Writes one sample element per type description and skips null entries. A simple value
        /// gets its default value and a type note. A simple list becomes an ArrayOf wrapper holding
        /// one sample item. A complex type gets one child element per child node, and is also
        /// wrapped in ArrayOf when it is a list. Names and values are HTML-encoded, and the tag
        /// pieces come from the caller.
        /// </summary>
        private string GetXmlByDataDescription(ElementInputTypeDescription inputTypeDescription, string startOfStartTag, string endOfStartOrEndTag, string endOfStartTag)
        {
            var outPut = new StringBuilder();
            if (inputTypeDescription != null && inputTypeDescription.TypeDescription != null)
            {
                foreach (var typeDescription in inputTypeDescription.TypeDescription)
                {
                    if (typeDescription == null)
                        continue;
                    // Simple, non-list example: an Int32 named Count becomes a Count element
                    // holding 0, followed by the note "//of type Int32".
                    if (!typeDescription.IsComplexType && !typeDescription.ParentNode.IsList)
                    {
                        outPut.Append("<span class = 'pad'>");
                        outPut.Append(startOfStartTag);
                        outPut.Append(HttpUtility.HtmlEncode(typeDescription.ParentNode.Name));
                        outPut.Append(endOfStartOrEndTag);
                        outPut.Append(HttpUtility.HtmlEncode(GetDefault(typeDescription.ParentNode.Type)));
                        outPut.Append(endOfStartTag);
                        outPut.Append(HttpUtility.HtmlEncode(typeDescription.ParentNode.Name));
                        outPut.Append(endOfStartOrEndTag);
                        outPut.Append(string.Format("<span class='padLeft'>//of type {0}</span>", GetTypeof(typeDescription.ParentNode.Type)));
                        outPut.Append("</span>");
                        outPut.Append("<span class='cl' ></span>");
                    }
                    else if (!typeDescription.IsComplexType && typeDescription.ParentNode.IsList)
                    {
                        outPut.Append("<span class = 'pad'>");
                        outPut.Append(startOfStartTag + string.Format("ArrayOf{0}", HttpUtility.HtmlEncode(typeDescription.ParentNode.Name)) + endOfStartOrEndTag);
                        outPut.Append(string.Format("<span class='padLeft'>//of type {0}[]</span>", GetTypeof(typeDescription.ParentNode.Type)));
                        outPut.Append("<span class = 'pad'>");
                        outPut.Append(startOfStartTag);
                        outPut.Append(HttpUtility.HtmlEncode(typeDescription.ParentNode.Name));
                        outPut.Append(endOfStartOrEndTag);
                        outPut.Append(HttpUtility.HtmlEncode(GetDefault(typeDescription.ParentNode.Type)));
                        outPut.Append(endOfStartTag);
                        outPut.Append(HttpUtility.HtmlEncode(typeDescription.ParentNode.Name));
                        outPut.Append(endOfStartOrEndTag);
                        outPut.Append("</span>");

                        outPut.Append(endOfStartTag + string.Format("ArrayOf{0}", HttpUtility.HtmlEncode(typeDescription.ParentNode.Name)) + endOfStartOrEndTag);
                        outPut.Append("</span>");
                        outPut.Append("<span class='cl' ></span>");
                    }
                    else
                    {
                        outPut.Append("<span class = 'pad'>");
                        if (typeDescription.ParentNode.IsList)
                        {
                            outPut.Append(startOfStartTag + string.Format("ArrayOf{0}", HttpUtility.HtmlEncode(typeDescription.ParentNode.Name)) + endOfStartOrEndTag);
                            outPut.Append(string.Format("<span class='padLeft'>//of type {0}[]</span>", GetTypeof(typeDescription.ParentNode.Type)));
                            outPut.Append("<span class = 'pad'>");
                            outPut.Append(startOfStartTag);
                            outPut.Append(HttpUtility.HtmlEncode(typeDescription.ParentNode.Name));
                            outPut.Append(endOfStartOrEndTag);
                        }
                        else
                        {
                            outPut.Append(startOfStartTag);
                            outPut.Append(HttpUtility.HtmlEncode(typeDescription.ParentNode.Name));
                            outPut.Append(endOfStartOrEndTag);
                            outPut.Append(string.Format("<span class='padLeft'>//of type {0}</span>", GetTypeof(typeDescription.ParentNode.Type)));
                        }
                        if (typeDescription.ChildNodes != null)
                        {
                            foreach (var node in typeDescription.ChildNodes)
                            {
                                outPut.Append("<span class = 'pad'>");
                                outPut.Append(startOfStartTag);
                                outPut.Append(HttpUtility.HtmlEncode(node.Name));
                                outPut.Append(endOfStartOrEndTag);
                                // A child's default is resolved only for native types. Any other
                                // child type is shown as null.
                                var decisionsNativeType = node.Type as DecisionsNativeType;
                                if (decisionsNativeType != null)
                                    outPut.Append(HttpUtility.HtmlEncode(GetDefault(TypeUtilities.FindTypeByFullName(decisionsNativeType.FullName, true))));
                                else
                                    outPut.Append("null");

                                outPut.Append(HttpUtility.HtmlEncode("</"));
                                outPut.Append(HttpUtility.HtmlEncode(node.Name));
                                outPut.Append(endOfStartOrEndTag);
                                outPut.Append(string.Format("<span class='padLeft'>//of type {0}{1}</span>", GetTypeof(node.Type), (node.IsList ? "[]" : "")));
                                outPut.Append("</span>");
                                outPut.Append("<span class='cl' ></span>");
                            }
                        }
                        outPut.Append(endOfStartTag);
                        outPut.Append(HttpUtility.HtmlEncode(typeDescription.ParentNode.Name));
                        outPut.Append(endOfStartOrEndTag);
                        if (typeDescription.ParentNode.IsList)
                        {
                            outPut.Append("</span>");
                            outPut.Append(endOfStartTag + string.Format("ArrayOf{0}", HttpUtility.HtmlEncode(typeDescription.ParentNode.Name)) + endOfStartOrEndTag);
                        }
                        outPut.Append("</span>");
                    }
                }
            }
            return outPut.ToString();
        }

        /// <summary>
        /// Builds the body of the JSON sample as a list of "name":value entries, each ending with a
        /// comma, and skips null type descriptions. Lists are shown as a one-item array. Complex
        /// types are shown as a nested object with one entry per child. A null description, or null
        /// type descriptions, gives an empty string.
        /// </summary>
        private string GetJsonByDataDescription(ElementInputTypeDescription elementInputTypeDescription)
        {
            if (elementInputTypeDescription == null || elementInputTypeDescription.TypeDescription == null)
                return string.Empty;
            var outPut = new StringBuilder();
            foreach (var typeDescription in elementInputTypeDescription.TypeDescription)
            {
                if (typeDescription == null)
                    continue;
                if (!typeDescription.IsComplexType && !typeDescription.ParentNode.IsList)
                {
                    outPut.Append("<span class = 'pad'>");
                    outPut.Append('"');
                    outPut.Append(HttpUtility.HtmlEncode(typeDescription.ParentNode.Name));
                    outPut.Append('"');
                    outPut.Append(":");
                    outPut.Append(GetDefault(typeDescription.ParentNode.Type));
                    outPut.Append(",");
                    outPut.Append(string.Format("<span class='padLeft'>//of type {0}</span>", GetTypeof(typeDescription.ParentNode.Type)));
                    outPut.Append("</span>");
                    outPut.Append("<span class='cl' ></span>");
                }
                else if (!typeDescription.IsComplexType && typeDescription.ParentNode.IsList)
                {
                    outPut.Append("<span class = 'pad'>");
                    outPut.Append('"');
                    outPut.Append(HttpUtility.HtmlEncode(typeDescription.ParentNode.Name));
                    outPut.Append('"');
                    outPut.Append(":[");
                    outPut.Append(GetDefault(typeDescription.ParentNode.Type));
                    outPut.Append("],");
                    outPut.Append(string.Format("<span class='padLeft'>//of type {0}[]</span>", GetTypeof(typeDescription.ParentNode.Type)));
                    outPut.Append("</span>");
                    outPut.Append("<span class='cl' ></span>");
                }
                else
                {
                    outPut.Append("<span class = 'pad'>");
                    outPut.Append('"');
                    outPut.Append(HttpUtility.HtmlEncode(typeDescription.ParentNode.Name));
                    outPut.Append('"');
                    // A complex list opens with ":[{" and a single complex value opens with ":{".
                    // The closing at the end of this branch matches the same choice.
                    outPut.Append(typeDescription.ParentNode.IsList ? ":[{" : ":{");
                    // Unlike the XML builder, this branch does not check ChildNodes for null
                    // before looping over it.
                    foreach (var node in typeDescription.ChildNodes)
                    {
                        outPut.Append("<span class = 'pad'>");
                        outPut.Append('"');
                        outPut.Append(HttpUtility.HtmlEncode(node.Name));
                        outPut.Append('"');
                        outPut.Append(":");
                        outPut.Append(GetDefault(node.Type));
                        outPut.Append(",");
                        outPut.Append(string.Format("<span class='padLeft'>//of type {0}{1}</span>", GetTypeof(node.Type), (node.IsList ? "[]" : "")));
                        outPut.Append("</span>");
                        outPut.Append("<span class='cl' ></span>");
                    }
                    // Removes the last comma in the whole buffer, which is the comma after the
                    // final child. That leaves valid object syntax before the closing brace.
                    var indexOf = outPut.ToString().LastIndexOf(',');
                    if (indexOf >= 0)
                        outPut.Remove(indexOf, 1);
                    outPut.Append(typeDescription.ParentNode.IsList ? "}]," : "},");
                    outPut.Append("</span>");
                    outPut.Append("<span class='cl' ></span>");
                }
            }
            // Removes the comma after the final entry. For entries a:Int32 and b:String the body
            // ends up as "a":0, "b":null with no trailing comma.
            var lastIndexOf = outPut.ToString().LastIndexOf(',');
            if (lastIndexOf >= 0)
                outPut.Remove(lastIndexOf, 1);

            return outPut.ToString();
        }

        /// <summary>
        /// Produces the full XML sample, in order: the opening block, the body from the type
        /// descriptions, then the closing Parameters tag.
        /// </summary>
        private string GetXml(ElementInputTypeDescription inputTypeDescription, string startOfStartTag, string endOfStartOrEndTag, string endOfStartTag)
        {
            var xmlSenario = new StringBuilder();
            xmlSenario.Append(GetInitialInputParametersXML(startOfStartTag, endOfStartOrEndTag, endOfStartTag));
            xmlSenario.Append(GetXmlByDataDescription(inputTypeDescription, startOfStartTag, endOfStartOrEndTag, endOfStartTag));
            xmlSenario.Append(GetEndInputParametersXml());
            return xmlSenario.ToString();
        }

        /// <summary>
        /// The instance name is taken from the session first, then from the request, and falls back
        /// to "Decisions.CONTROLINSTANCE" when both are empty.
        /// </summary>
        private string GetInstanceName()
        {
            if (ControllerContext.HttpContext.Session != null && ControllerContext.HttpContext.Session != null &&
                                 !string.IsNullOrEmpty(ControllerContext.HttpContext.Session["InstanceName"] as string))
                return ControllerContext.HttpContext.Session["InstanceName"] as string;
            else if (!string.IsNullOrEmpty(ControllerContext.HttpContext.Request["InstanceName"]))
                return ControllerContext.HttpContext.Request["InstanceName"];
            else
                return "Decisions.CONTROLINSTANCE";
        }

        /// <summary>
        /// Builds the sample RunService URL for an element path. Simple non-list inputs are added
        /// as query pairs with their default values only for GET calls that have no complex inputs.
        /// With any complex input, or for a POST, no input values are added.
        /// </summary>
        private string GetUrlByDataDescriptions(ElementInputTypeDescription elementInputTypeDescription, string path, bool isPost, ViewServiceCallAPI apiModel, string xmlOrJson = null, bool isByAuthKey = false)
        {
            var values = string.Empty;
            if (elementInputTypeDescription != null)
            {
                // Any complex input, or a POST call, means inputs cannot be sent as flat query
                // pairs, so the values string stays empty.
                var checkForParamCount = elementInputTypeDescription.TypeDescription.Any(s => s.IsComplexType) || isPost;
                if (!checkForParamCount)
                {
                    foreach (var typeDescription in elementInputTypeDescription.TypeDescription)
                    {
                        if (!typeDescription.IsComplexType && !typeDescription.ParentNode.IsList)
                            values += string.Format("&{0}={1}", HttpUtility.HtmlEncode(typeDescription.ParentNode.Name), GetDefault(typeDescription.ParentNode.Type));
                    }
                }
            }

            // Authentication comes after InstanceName. With authId mode, a fixed authId text is
            // added. Otherwise the session id is added when the model has one, and the userId and
            // password otherwise.
            var queryString = String.Format("?{0}={1}", "InstanceName", GetInstanceName());
            if (!String.IsNullOrEmpty(apiModel.SessionValue))
            {
                if (isByAuthKey)
                    queryString = String.Format("{0}&authId=valid user authId", queryString);
                else
                    queryString = String.Format("{0}&sessionId={1}", queryString, apiModel.SessionValue);
            }
            else
            {
                if (isByAuthKey)
                    queryString = String.Format("{0}&authId=valid user authId", queryString);
                else
                    queryString = String.Format("{0}&userId={1}&password={2}", queryString,
                                             apiModel.UserID, apiModel.Password);
            }
            // outputType is added only for GET calls, so a POST URL carries no format.
            if (!isPost)
                queryString = String.Format("{0}{1}", queryString, String.Format("&outputType={0}", xmlOrJson));
            // Example: GET on "Flows/Calc" with session "abc", JSON output and one Int32 input x
            // gives
            // base/sl/RunService/Flows/Calc?InstanceName=Decisions.CONTROLINSTANCE&sessionId=abc&outputType=json&x=0,
            // assuming no instance name is set in the session or request.
            return string.Format("{0}/{1}/{2}{3}{4}", GetBaseUri(), "sl/RunService" ,
                HttpUtility.HtmlEncode(path), queryString, values);
        }

        /// <summary>
        /// Unlike GetInstanceName, this reads InstanceName only from the current request, never the
        /// session. The result always ends with a slash.
        /// </summary>
        public string GetBaseAPIUrl()
        {
            HttpRequest request = System.Web.HttpContext.Current.Request;
            string instanceName = String.IsNullOrEmpty(request["InstanceName"]) ? "Decisions.CONTROLINSTANCE" : request["InstanceName"];
            return String.Format("{0}/{1}/", this.GetBaseUri(), instanceName);
        }

        private string GetBaseUri()
        {
            HttpRequest request = System.Web.HttpContext.Current.Request;
            // Takes only the first segment of the application path. A root application ("/")
            // yields no segments, giving just the scheme and authority.
            if (request.ApplicationPath != null)
                return String.Format("{0}://{1}/{2}", request.Url.Scheme, request.Url.Authority, request.ApplicationPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault()).TrimEnd('/');
            return String.Empty;
        }

        /// <summary>
        /// Computes the same base URI as the private GetBaseUri, exposed publicly.
        /// </summary>
        public string GetBaseUriForAssignment()
        {
            HttpRequest request = System.Web.HttpContext.Current.Request;
            if (request.ApplicationPath != null)
                return String.Format("{0}://{1}/{2}", request.Url.Scheme, request.Url.Authority, request.ApplicationPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault()).TrimEnd('/');
            return String.Empty;
        }

        /// <summary>
        /// Looks up the folder by id as the current user. A missing folder gives null. Otherwise
        /// the folder's full path and the element name are escaped separately and joined with a
        /// slash.
        /// </summary>
        private string GetFullPathForApi(string folderId, string elementName)
        {
            FolderServiceClient folderServiceClient = new FolderServiceClient();
            Folder folder = folderServiceClient.GetByID(UserContextHolder.GetCurrentUserContext(), folderId);

            return folder != null ? string.Format("{0}/{1}", Uri.EscapeUriString(folder.FullPath), Uri.EscapeUriString(elementName)) : null;
        }

        /// <summary>
        /// Produces the full JSON sample, in order: the opening brace with the outputType entry,
        /// the body entries, then the closing brace.
        /// </summary>
        private string GetJsonString(ElementInputTypeDescription dataDescriptions)
        {
            var outPut = new StringBuilder();
            outPut.Append(GetInitialInputParametersJson());
            outPut.Append(GetJsonByDataDescription(dataDescriptions));
            outPut.Append(GetEndInputParametersJson());
            return outPut.ToString();
        }

        /// <summary>
        /// A native nullable type is named by its type argument, so Nullable&lt;Int32&gt; shows as
        /// "Nullable Int32". Every other type, including native types that cannot be resolved,
        /// shows its own Name.
        /// </summary>
        private string GetTypeof(DecisionsType decisionsType)
        {
            var nativeType = decisionsType as DecisionsNativeType;
            if (nativeType != null)
            {
                var typeByFullName = TypeUtilities.FindTypeByFullName(nativeType.FullName, true);
                if (typeByFullName != null && typeByFullName.IsNullable())
                {
                    return string.Format("Nullable {0}", typeByFullName.GetGenericArguments()[0].Name);
                }
            }
            return decisionsType.Name;
        }

        /// <summary>
        /// Non-nullable value types return their default instance, such as 0 for Int32 or False for
        /// Boolean. Reference types, nullable types and a null type all return the text "null".
        /// </summary>
        private static object GetDefault(Type type)
        {
            if (type != null && !type.IsNullable() && type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            return "null";
        }

        /// <summary>
        /// Resolves a native type by full name and returns its default, HTML-encoded. Non-native
        /// types give "null" without a lookup.
        /// </summary>
        private static string GetDefault(DecisionsType type)
        {
            var decisionsNativeType = type as DecisionsNativeType;
            if (decisionsNativeType != null)
                return HttpUtility.HtmlEncode(GetDefault(TypeUtilities.FindTypeByFullName(decisionsNativeType.FullName, true)));
            return "null";
        }

        /// <summary>
        /// Renders the property listing for a named service data type. A null or empty name throws
        /// instead of rendering.
        /// </summary>
        public ActionResult DisplayServiceDataTypeProperties(string typeName)
        {
            if (String.IsNullOrEmpty(typeName))
                throw new ArgumentNullException("typeName");
            DisplayServiceDataTypePropertiesModel model = new DisplayServiceDataTypePropertiesModel(typeName);
            return PartialView("DisplayServiceDataTypeProperties", model);
        }


        /// <summary>
        /// The comma-separated path is split into the segments the context service expects. The
        /// service calls must run in order: create the new context, register it, then take a
        /// snapshot under the registered key.
        /// </summary>
        public ActionResult AddValueAndOpenEditor(string editorId, string pathString, string itemType, string listBoxId, string callbackOfAdvancedDialog)
        {
            string[] path = pathString.Split(',');
            ContextProviderServiceClient propertyGridService = new ContextProviderServiceClient();
            // Create a new editor context from the parent that has the correct path, but where the value we're editing is the first item in the array.
            var newEditingContextKey = propertyGridService.AddValueAndCreateContext(UserContextHolder.GetCurrentUserContext(), editorId, path, itemType);
            // Register the new editing context.
            var editingContextKey = propertyGridService.RegisterEditor(UserContextHolder.GetCurrentUserContext(), newEditingContextKey);
            // Get the node to bind to
            ContextProviderNode contextNode = propertyGridService.GetSnapshot(UserContextHolder.GetCurrentUserContext(), editingContextKey);
            ContextProviderNodeModel model = new ContextProviderNodeModel();
            model.EditingContextID = editingContextKey;
            model.ContextProviderNode = contextNode;
            ViewBag.listBoxId = listBoxId;
            ViewBag.IsMobileRequest = isMobileRequest;
            // The callback name is passed to the view through ViewData, and the list box id and
            // mobile flag through ViewBag.
            ViewData["CallbackOfAdvancedDialog"] = callbackOfAdvancedDialog;

            // A node with no child properties returns empty content instead of an empty grid,
            // leaving the client nothing to show.
            if (model.ContextProviderNode.Children.Length > 0)
            {
                return PartialView("PropertyGrid/PropertyGridView", model);
            }
            else
            {
                return Content(String.Empty);
            }
        }

        /// <summary>
        /// Stores the checked items as the value named "value" at the given path. A null selection
        /// is stored as an empty array, so clearing every box saves an empty list and not null.
        /// </summary>
        public ActionResult SubmitCheckListEditorValue(string editingContext, string[] path, string[] selectedElements)
        {
            ContextProviderServiceClient propertyGridService = new ContextProviderServiceClient();
            DataPair result = new DataPair();
            result.Name = "value";
            result.OutputValue = selectedElements == null ? new string[] { } : selectedElements;
            propertyGridService.SetValue(UserContextHolder.GetCurrentUserContext(), editingContext, path, result);
            return Content(String.Empty);
        }
        /// <summary>
        /// Unlike AddValueAndOpenEditor, this registers an existing context id instead of adding a
        /// value first. It always renders the grid, even when the node has no children.
        /// </summary>
        public ActionResult AddValueAndOpenEditor2(string editorId, string pathString, string itemType, string contextId)
        {
            string[] path = pathString.Split(',');
            ContextProviderServiceClient propertyGridService = new ContextProviderServiceClient();
            // Register the new editing context.
            var editingContextKey = propertyGridService.RegisterEditor(UserContextHolder.GetCurrentUserContext(), contextId);
            // Get the node to bind to
            ContextProviderNode contextNode = propertyGridService.GetSnapshot(UserContextHolder.GetCurrentUserContext(), editingContextKey);
            ContextProviderNodeModel model = new ContextProviderNodeModel();
            model.EditingContextID = editingContextKey;
            model.ContextProviderNode = contextNode;
            ViewBag.IsMobileRequest = isMobileRequest;
            return PartialView("PropertyGrid/PropertyGridView", model);
        }
        #endregion
    }
}
