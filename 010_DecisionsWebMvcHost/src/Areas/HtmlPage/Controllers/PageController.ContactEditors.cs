/*
 * Serves the page's contact editors and a few form widgets, and converts posted strings into
 * approval settings. Each contact action builds a new service client and passes the signed-in
 * user's context; results come back as JSON, and JSON reads are allowed over GET. The log viewer
 * and data grid actions reshape service data for client-side scripts. The folder and combo actions
 * return plain strings. The grid edit action rewrites a row in an array held by
 * DynamicObjectContextProvider and registers that array again, so later lookups see the change.
 */
using Decisions.Web.Mvc.Host.Controllers.Reporting;
using Decisions.Web.Mvc.Host.Models.FormData;
using Decisions.Web.Security;
using TorveNor;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Design.Flow.Service.Execution;
using TorveNor.Design.Form;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.ProjectImport;
using TorveNor.Design.Report.Service.Comunication;
using TorveNor.Design.Report.Service.Core;
using TorveNor.Design.Solution;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Services.Approvals;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Services.Contract;
using TorveNor.ServiceLayer.Services.Contract.Data;
using TorveNor.ServiceLayer.Services.Contract.Response;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Services.Logging;
using TorveNor.ServiceLayer.Services.Organization;
using TorveNor.ServiceLayer.Services.ServerEvent;
using TorveNor.ServiceLayer.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {
        #region Approvals ControlPanel
        #region GetHowManyApprovers
        /// <summary>
        /// Trims the input and matches it case-sensitively, so " Any " gives Any but "any" falls to
        /// the default of All. A null argument throws NullReferenceException from Trim before the
        /// switch runs.
        /// </summary>
        private HowManyApprovers GetHowManyApprovers(string howManyApprovers)
        {
            
            switch (howManyApprovers.Trim())
            {
                case "All":
                    return HowManyApprovers.All;
                case "Any":
                    return HowManyApprovers.Any;
                default:
                    // Any unmatched text counts as All, so a mistyped value asks every approver to
                    // sign off.
                    return HowManyApprovers.All;
            }
        }
        #endregion
        #region GetActionToTakeOnTimeout
        /// <summary>
        /// The input is trimmed and then compared exactly, so " Escalated " matches Escalated.
        /// Calling Trim on a null argument throws before any case is tested.
        /// </summary>
        private TimeOutAction GetActionToTakeOnTimeout(string actionToTakeOnTimeout)
        {

            switch (actionToTakeOnTimeout.Trim())
            {
                case "Approved":
                    return TimeOutAction.Approved;
                case "Rejected":
                   return TimeOutAction.Rejected;
                case "Escalated":
                    return TimeOutAction.Escalated;
                default:
                    // Unknown text becomes Rejected, which is the same result as the explicit
                    // "Rejected" case.
                    return TimeOutAction.Rejected;
            }
        }
        #endregion
        #region GetBool
        /// <summary>
        /// Unlike the other converters, this one does not trim and cannot throw on null. A null
        /// string matches no case label and returns true. Only the exact lowercase "false" yields
        /// false, so "False" or " false" also return true.
        /// </summary>
        private bool GetBool(string value) 
        {
            switch (value)
            {
                case "true":
                    return true;
                case "false":
                    return false;
                default:
                    return true;
            }
        }
        #endregion
        #region GetNotifyWhen
        /// <summary>
        /// Trims the input and matches it exactly; any other text, such as "onCompletion", maps to
        /// Never.
        /// </summary>
        private NotifyWhen GetNotifyWhen(string notifyWhen)
        {
            switch (notifyWhen.Trim())
            {
                case "AfterEachApproval":
                    return NotifyWhen.AfterEachApproval;
                case "Never":
                    return NotifyWhen.Never;
                case "OnCompletion":
                    return NotifyWhen.OnCompletion;
                case "OnRejection":
                    return NotifyWhen.OnRejection;
                default:
                    return NotifyWhen.Never;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Get UniqueId
        /// </summary>
        /// <returns></returns>
        public JsonResult GetUniqueId()
        {
            // Returns a new GUID in its default hyphenated 36-character form, serialized as a JSON
            // string.
            return Json(Guid.NewGuid().ToString(), JsonRequestBehavior.AllowGet);
        }

       

        /// <summary>
        /// Add Address
        /// </summary>
        /// <param name="address"></param>
        /// <param name="referenceId"></param>
        public void AddAddress(Address address, string referenceId)
        {
            // The action does nothing when the address is null or the reference id is blank, and
            // the client gets an empty response either way. The cast of User.Identity to
            // DecisionsIdentity throws InvalidCastException for any other identity type; every
            // contact action here makes the same cast.
            if (address != null && !string.IsNullOrWhiteSpace(referenceId))
            {
                // Get the address service object
                AddressServiceClient addressServiceObject = new AddressServiceClient();

                // Add this address
                addressServiceObject.AddAddress(((DecisionsIdentity)User.Identity).UserContext, address, referenceId);
            }
        }

        /// <summary>
        /// Add Address From Editor Context
        /// </summary>
        /// <param name="editingContextId"></param>
        /// <param name="referenceId"></param>
        /// <returns></returns>
        public JsonResult AddAddressFromEditorContext(string editingContextId, string referenceId)
        {
            // Starting with an empty Address means the client always receives an object, even when
            // the ids are blank and the service is never called.
            Address returnAddress = new Address();

            // Both ids must be non-blank before the service creates an address from the editing
            // context.
            if (!string.IsNullOrWhiteSpace(editingContextId) && !string.IsNullOrWhiteSpace(referenceId))
            {
                // Create the new address
                returnAddress = new AddressServiceClient().AddAddressFromEditorContext(((DecisionsIdentity)User.Identity).UserContext, editingContextId, referenceId);
            }
            return Json(returnAddress, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Get Address List
        /// </summary>
        /// <param name="referenceId"></param>
        /// <param name="isReadonlyMode"></param>
        /// <returns></returns>
        public JsonResult GetAddressList(string referenceId, string isReadonlyMode)
        {
            // Get the address list
            Address[] addresses = null;
            // The list is fetched only when both arguments are non-blank. Otherwise addresses
            // stays null, and MVC's JsonResult writes no body for null data.
            if (!string.IsNullOrWhiteSpace(referenceId) && !string.IsNullOrWhiteSpace(isReadonlyMode))
            {
                // Convert.ToBoolean accepts "true" or "false" in any letter case and throws
                // FormatException on other text, such as "yes". GetBool, by contrast, would treat
                // "yes" as true.
                addresses = new AddressServiceClient().GetPermittedAddressesForOwner(((DecisionsIdentity)User.Identity).UserContext, referenceId, Convert.ToBoolean(isReadonlyMode));
            }
            return Json(addresses, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Add Phone
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="referenceId"></param>
        public void AddPhone(Phone phone, string referenceId)
        {
            // Skips the call when phone is null or referenceId is blank, in the same way
            // AddAddress does.
            if (phone != null && !string.IsNullOrWhiteSpace(referenceId))
            {
                // Get the phone service object
                PhoneServiceClient phoneServiceObject = new PhoneServiceClient();

                // Add this phone
                phoneServiceObject.AddPhone(((DecisionsIdentity)User.Identity).UserContext, phone, referenceId);
            }
        }

        /// <summary>
        /// Add Phone From Editor Context
        /// </summary>
        /// <param name="editingContextId"></param>
        /// <param name="referenceId"></param>
        /// <param name="typeOfPhone"></param>
        /// <returns></returns>
        public JsonResult AddPhoneFromEditorContext(string editingContextId, string referenceId, string typeOfPhone)
        {
            // An empty Phone is the reply when either id is blank.
            Phone returnPhone = new Phone();

            if (!string.IsNullOrWhiteSpace(editingContextId) && !string.IsNullOrWhiteSpace(referenceId))
            {
                // Set up for possibly converting to a designated type
                PhoneType parsedPhone;
                // Enum.TryParse is case-sensitive here and also accepts numeric text. When parsing
                // fails, parsedPhone is the default PhoneType and converted is false. Both values
                // go to the service, so it can tell a real type from the fallback.
                bool converted = Enum.TryParse(typeOfPhone, out parsedPhone);
                // Create the new phone
                returnPhone = new PhoneServiceClient().AddPhoneFromEditorContext(((DecisionsIdentity)User.Identity).UserContext, editingContextId, referenceId, parsedPhone, converted);
            }

            return Json(returnPhone, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Get Phone List
        /// </summary>
        /// <param name="referenceId"></param>
        /// <param name="isReadonlyMode"></param>
        /// <returns></returns>
        public JsonResult GetPhoneList(string referenceId, string isReadonlyMode)
        {
            // Get the phone list
            Phone[] phones = null;
            // Both arguments must be non-blank, or phones stays null and the response body is
            // empty.
            if (!string.IsNullOrWhiteSpace(referenceId) && !string.IsNullOrWhiteSpace(isReadonlyMode))
            {
                // isReadonlyMode goes through Convert.ToBoolean, so text other than true or false
                // in any case throws FormatException.
                phones = new PhoneServiceClient().GetPermittedPhonesForOwner(((DecisionsIdentity)User.Identity).UserContext, referenceId, Convert.ToBoolean(isReadonlyMode));
            }
            return Json(phones, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Add EmailAddress
        /// </summary>
        /// <param name="emailAddress"></param>
        /// <param name="referenceId"></param>
        public void AddEmailAddress(EmailAddress emailAddress, string referenceId)
        {
            // A null email or a blank referenceId makes this action a silent no-op.
            if (emailAddress != null && !string.IsNullOrWhiteSpace(referenceId))
            {
                // Get the email service object
                EmailAddressServiceClient emailAddressServiceObject = new EmailAddressServiceClient();

                // Add this email
                emailAddressServiceObject.AddEmailAddress(((DecisionsIdentity)User.Identity).UserContext, emailAddress, referenceId);
            }
        }
        /// <summary>
        /// Add EmailAddress From Editor Context
        /// </summary>
        /// <param name="editingContextId"></param>
        /// <param name="referenceId"></param>
        /// <returns></returns>
        public JsonResult AddEmailAddressFromEditorContext(string editingContextId, string referenceId)
        {
            // Defaults to an empty EmailAddress so the JSON reply is never null.
            EmailAddress returnEmailAddress = new EmailAddress();

            if (!string.IsNullOrWhiteSpace(editingContextId) && !string.IsNullOrWhiteSpace(referenceId))
            {
                // Create the new email
                returnEmailAddress = new EmailAddressServiceClient().AddEmailAddressFromEditorContext(((DecisionsIdentity)User.Identity).UserContext, editingContextId, referenceId);
            }

            return Json(returnEmailAddress, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Get Email Address List
        /// </summary>
        /// <param name="referenceId"></param>
        /// <param name="isReadonlyMode"></param>
        /// <returns></returns>
        public JsonResult GetEmailAddressList(string referenceId, string isReadonlyMode)
        {
            // Get the email list
            EmailAddress[] emailAddresses = null;
            // The service is called only when both arguments are non-blank; otherwise the null
            // array produces an empty response.
            if (!string.IsNullOrWhiteSpace(referenceId) && !string.IsNullOrWhiteSpace(isReadonlyMode))
            {
                emailAddresses = new EmailAddressServiceClient().GetPermittedEmailAddressesForOwner(((DecisionsIdentity)User.Identity).UserContext, referenceId, Convert.ToBoolean(isReadonlyMode));
            }
            return Json(emailAddresses, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Add IM Address
        /// </summary>
        /// <param name="imAddress"></param>
        /// <param name="referenceId"></param>
        public void AddImAddress(InstantMessengerAddress imAddress, string referenceId)
        {
            // Adds the IM address only when it is present and referenceId is non-blank.
            if (imAddress != null && !string.IsNullOrWhiteSpace(referenceId))
            {
                // Get the instant messenger service object
                InstantMessengerServiceClient instantMessengerServiceObject = new InstantMessengerServiceClient();

                // Add this IM address
                instantMessengerServiceObject.AddInstantMessengerAddress(((DecisionsIdentity)User.Identity).UserContext, imAddress, referenceId);
            }
        }

        /// <summary>
        /// Add IM Address From Editor Context
        /// </summary>
        /// <param name="editingContextId"></param>
        /// <param name="referenceId"></param>
        /// <returns></returns>
        public JsonResult AddImAddressFromEditorContext(string editingContextId, string referenceId)
        {
            // An empty InstantMessengerAddress stands as the reply when the ids are blank.
            InstantMessengerAddress returnImAddress = new InstantMessengerAddress();

            if (!string.IsNullOrWhiteSpace(editingContextId) && !string.IsNullOrWhiteSpace(referenceId))
            {
                // Create the new IM address
                returnImAddress = new InstantMessengerServiceClient().AddInstantMessengerFromEditorContext(((DecisionsIdentity)User.Identity).UserContext, editingContextId, referenceId);
            }

            return Json(returnImAddress, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Get IM Address List
        /// </summary>
        /// <param name="referenceId"></param>
        /// <param name="isReadonlyMode"></param>
        /// <returns></returns>
        public JsonResult GetImAddressList(string referenceId, string isReadonlyMode)
        {
            // Get the IM address list
            InstantMessengerAddress[] imAddresses = null;
            // The IM list follows the same rules as the other list actions: both arguments must be
            // non-blank, and the read-only flag must parse as a Boolean.
            if (!string.IsNullOrWhiteSpace(referenceId) && !string.IsNullOrWhiteSpace(isReadonlyMode))
            {
                imAddresses = new InstantMessengerServiceClient().GetPermittedInstantMessengerAddressesForOwner(((DecisionsIdentity)User.Identity).UserContext, referenceId, Convert.ToBoolean(isReadonlyMode));
            }
            return Json(imAddresses, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Add Other Contact
        /// </summary>
        /// <param name="otherContact"></param>
        /// <param name="referenceId"></param>
        public void AddOtherContact(OtherContact otherContact, string referenceId)
        {
            // Nothing is added when otherContact is null or referenceId is blank.
            if (otherContact != null && !string.IsNullOrWhiteSpace(referenceId))
            {
                // Get the other contact service object
                OtherContactServiceClient otherContactServiceObject = new OtherContactServiceClient();

                // Add this other contact
                otherContactServiceObject.AddOtherContact(((DecisionsIdentity)User.Identity).UserContext, otherContact, referenceId);
            }
        }

        /// <summary>
        /// Add Other Contact From Editor Context
        /// </summary>
        /// <param name="editingContextId"></param>
        /// <param name="referenceId"></param>
        /// <returns></returns>
        public JsonResult AddOtherContactFromEditorContext(string editingContextId, string referenceId)
        {
            // Returned unchanged when either id is blank.
            OtherContact returnOtherContact = new OtherContact();

            if (!string.IsNullOrWhiteSpace(editingContextId) && !string.IsNullOrWhiteSpace(referenceId))
            {
                returnOtherContact = new OtherContactServiceClient().AddOtherContactFromEditorContext(((DecisionsIdentity)User.Identity).UserContext, editingContextId, referenceId);
            }

            return Json(returnOtherContact, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Get Other Contact List
        /// </summary>
        /// <param name="referenceId"></param>
        /// <param name="isReadonlyMode"></param>
        /// <returns></returns>
        public JsonResult GetOtherContactList(string referenceId, string isReadonlyMode)
        {
            // Get the other contact list
            OtherContact[] otherContacts = null;
            // A blank argument leaves otherContacts null, giving an empty response body.
            if (!string.IsNullOrWhiteSpace(referenceId) && !string.IsNullOrWhiteSpace(isReadonlyMode))
            {
                otherContacts = new OtherContactServiceClient().GetPermittedOtherContactsForOwner(((DecisionsIdentity)User.Identity).UserContext, referenceId, Convert.ToBoolean(isReadonlyMode));
            }
            return Json(otherContacts, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Get LogViewerPartData
        /// </summary>
        /// <returns></returns>
        public DecisionsJsonResult GetLogViewerPartData()
        {
            // Fetches the log output as report data and flattens each row into a name-to-string
            // dictionary, so the client receives an array of plain objects.
            var logViewerServiceObject = new LoggingServiceClient();
            
            ResultData results = logViewerServiceObject.GetLogOutput(UserContextHolder.GetCurrentUserContext());
            List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();
            Dictionary<string, object> dataDict;
            foreach (ReportRow row in results.Rows)
            {
                dataDict = new Dictionary<string, object>();
                // results.Columns is indexed by the same position i as the cell, so the code
                // relies on each row's cells being in column order.
                for (int i = 0; i < row.Data.Length; i++)
                {
                    // Only non-null DateTime values in a column whose format is ShortDate get
                    // special formatting. DateTimes in other columns fall to Convert.ToString.
                    if (row.Data[i].OutputValue != null && row.Data[i].OutputValue.GetType() == typeof(System.DateTime) && results.Columns[i].DateTimeFormat.ToString() == "ShortDate")
                    {
                        // The "/" in a custom format string is the current culture's date
                        // separator, so the output is month, day and four-digit year joined by
                        // that separator.
                        dataDict[row.Data[i].Name] = Convert.ToDateTime(row.Data[i].OutputValue).ToString("MM/dd/yyyy");
                    }
                    else
                    {
                        // Null cells become empty strings, so every key maps to a string. If two
                        // cells share a Name, the later cell overwrites the earlier one in the
                        // dictionary.
                        dataDict[row.Data[i].Name] = row.Data[i].OutputValue == null ? string.Empty : Convert.ToString(row.Data[i].OutputValue);
                    }

                }
                result.Add(dataDict);
            }
            // Wraps the rows in an object with a single data property, so the JSON takes the form
            // {"data":[{...},...]}.
            dynamic resultData = new
            {
                data = result.ToArray()
            };
            return new DecisionsJsonResult { Data = resultData, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        /// <summary>
        /// Date And TimePicker
        /// </summary>
        /// <param name="name"></param>
        /// <param name="id"></param>
        /// <param name="timePickerDisplay"></param>
        /// <param name="dataName"></param>
        /// <param name="componentName"></param>
        /// <returns></returns>
        public ActionResult DateAndTimePicker(string name, string id, string timePickerDisplay, string dataName, string componentName)
        {
            ViewData["DateAndTimeEditorInstanceId"] = id;
            ViewData["name"] = name;
            ViewData["timePickerDisplay"] = timePickerDisplay;
            ViewData["dataname"] = dataName;
            ViewData["componentname"] = componentName;
            return View("~/Views/Action/PropertyGrid/DateAndTimePicker.cshtml");
        }

        /// <summary>
        /// Returns the add-folder actions for the given folder as "Name,ActionUniqueName" pairs
        /// joined by "#", with root-level actions listed before sub-folder actions. An empty string
        /// means neither list matched.
        /// </summary>
        public string ActionsForFolderID(string FolderID)
        {

            AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();
            var folderServiceClient = new FolderServiceClient();
            // Each call passes a one-element EntityActionType array holding the enum's default
            // value.
            var actions = folderServiceClient.GetActionsForAnyEntity(userContext, new EntityActionType[1], typeof(Folder).FullName, FolderID);
            var globalActions = folderServiceClient.GetGlobalActions(userContext, new EntityActionType[1]);


            // A sub-folder action is kept only if its PersistWindowSizeKey contains "Add||" and
            // its runtime type name contains the AddSubFolderWithBehavior type name. The null
            // check on the key comes first, so Contains is never called on null.
            var addActions = actions.Where(actionItem => actionItem.PersistWindowSizeKey != null && actionItem.PersistWindowSizeKey.Contains("Add||") && actionItem.GetType().ToString().Contains("TorveNor.ServiceLayer.Services.Folder.AddSubFolderWithBehavior")).ToArray();
            // Global actions are filtered by type name alone, keeping AddRootFolderWithBehavior
            // actions.
            var addRootActions = globalActions.Where(actionItem => actionItem.GetType().ToString().Contains("TorveNor.ServiceLayer.Services.Folder.AddRootFolderWithBehavior")).ToArray();

            var outResult = string.Empty;
            foreach (BaseActionType actionItem in addRootActions)
            {
                // The first pair is written without a separator. For example, a root action named
                // R with unique name r, then a sub action S with unique name s, give "R,r#S,s".
                if (outResult.Equals(string.Empty))
                {
                    outResult = outResult + actionItem.Name + ',' + actionItem.ActionUniqueName;
                }
                else
                {
                    outResult = outResult + "#" + actionItem.Name + ',' + actionItem.ActionUniqueName;
                }
            }

            // The shared outResult keeps the "#" separator rule correct across both loops, even
            // when the root list was empty.
            foreach (BaseActionType actionItem in addActions)
            {
                if (outResult.Equals(string.Empty))
                {
                    outResult = outResult + actionItem.Name + ',' + actionItem.ActionUniqueName;
                }
                else
                {
                    outResult = outResult + "#" + actionItem.Name + ',' + actionItem.ActionUniqueName;
                }
            }
            return outResult;
        }



        /// <summary>
        /// Expects strName in the form "name#value$flowId". The text before the first '$' supplies
        /// the flow inputs, and the text after it goes to RunSyncFlowWithData. The method runs the
        /// flow and returns its string array as HTML list items.
        /// </summary>
        public string CommonComboDataFromFlow(string strName)
        {
            #region parse url
            // For example, "Region#North$abc" splits into ["Region#North", "abc"]. A string with
            // no '$' leaves result[1] out of range, which throws at the flow call.
            var result = strName.Split(new char[] { '$' });

            // result[0] contains no '$' after the first split, so this yields a one-element array.
            // As a result, exactly one route parameter is built.
            var commonData = result[0].Split(new char[] { '$' });
            #endregion

            #region Submit data
            FlowCompletedInstruction outputData = null;

            var flowExecutionService = new FlowExecutionServiceClient();

            List<DataPair> routeParameters = new List<DataPair>();
            foreach (var item in commonData)
            {
                // Each item is split on '#': the part before it is the name and the part after it
                // is the value. An item with no '#' throws IndexOutOfRangeException.
                routeParameters.Add(new DataPair()
                {
                    Name = item.Split(new char[] { '#' })[0],
                    OutputValue = item.Split(new char[] { '#' })[1]
                });
            }

            // Runs the flow synchronously under the current user context and waits for its
            // completion instruction.
            outputData = flowExecutionService.RunSyncFlowWithData(
                UserContextHolder.GetCurrentUserContext(),
                result[1],
                routeParameters.ToArray()
                );
            #endregion
            #region parse data

            // Reads the first result entry and casts it to string[]. Any other value type throws
            // InvalidCastException, and an empty ResultData throws IndexOutOfRangeException.
            var data = (string[])outputData.ResultData[0].OutputValue;

            var comboElement = string.Empty;

            foreach (var item in data)
            {
                // Encoding once covers both the attribute values and the text, so "A&B" becomes
                // itemValue="A&amp;B" and the item displays as A&B.
                var encodedItem = System.Web.HttpUtility.HtmlEncode(item);
                comboElement += "<li class=''" + " itemValue=\"" + encodedItem + "\" itemName=\"" + encodedItem + "\">" + encodedItem + "</li>";
            }

            #endregion

            // The list items are concatenated with no wrapping element. When the flow returns an
            // empty array, the result is an empty string.
            return comboElement;
        }

        /// <summary>
        /// Edit DataGrid FromEditorContext
        /// </summary>
        /// <param name="editingContextId">The editing context id, data grid context id and child context id in format editingContextID$dataGridContextID$childContextID</param>
        /// <param name="rowId">The row id</param>
        /// <returns>A JSon result</returns>
        public JsonResult EditDataGridFromEditorContext(string editingContextId, string rowId)
        {
            // Replaces one row of a registered grid array with the object from the editing
            // context, then registers the array again under both the grid and child context ids.
            FormEditServiceClient formEditService = new FormEditServiceClient();
            // editingContextId must contain at least two '$' separators. Otherwise the indexing of
            // parts 1 or 2 below throws IndexOutOfRangeException.
            string id = editingContextId.Split(new char[] { '$' })[0];
            AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();

            // The form edit service supplies the edited object, and its OutputValue becomes the
            // new row value.
            DataPair outputValue = formEditService.GetEditedObject(userContext, id);
            object editingObject = outputValue.OutputValue;

            string datagridDataContextID = editingContextId.Split(new char[] { '$' })[1];
            string datagridChildDataContextID = editingContextId.Split(new char[] { '$' })[2];



            // Lookups use the ids as given, while the unregister and register calls below use the
            // ids with the "DynamicContextID_" prefix removed.
            var dataListObj = Decisions.Web.Mvc.Host.Models.PropertyGrid.DynamicObjectContextProvider.GetRegisteredObject(datagridDataContextID);
            var dataListChildObj = Decisions.Web.Mvc.Host.Models.PropertyGrid.DynamicObjectContextProvider.GetRegisteredObject(datagridChildDataContextID);

            if (dataListObj != null)
            {

                // The registered object must be an object array. Any other type throws
                // InvalidCastException when cast to dynamic[].
                var datalist = (dynamic[])dataListObj;

                // A positive rowId is treated as one-based and shifted down by one, so "3" becomes
                // "2". Both "0" and "1" end up as "0". Non-numeric text makes Convert.ToInt32
                // throw FormatException.
                if (Convert.ToInt32(rowId) > 0)
                    rowId = (Convert.ToInt32(rowId) - 1).ToString();

                int index = -1;
                bool found = false;

                // Null slots are skipped, so rowId counts only filled entries. For [x, null, y, z]
                // with rowId "3", the target becomes "2", and the counter reaches 2 at z, so index
                // becomes 3.
                for (int i = 0; i < datalist.Length; i++)
                {
                    if (datalist[i] != null)
                    {
                        index = index + 1;

                        if (index.ToString().Equals(rowId))
                        {
                            index = i;
                            found = true;
                            break;
                        }
                    }
                }

                // The update runs only when a row matched rowId; otherwise no slot is overwritten.
                if (found)
                {
                    // Writes into the same array instance that was registered, then registers that
                    // array again under both ids so their contexts hold the updated row.
                    datalist[index] = editingObject;

                    Decisions.Web.Mvc.Host.Models.PropertyGrid.DynamicObjectContextProvider.UnRegisterDynamicObjectContext(datagridDataContextID.Replace("DynamicContextID_", ""));
                    Decisions.Web.Mvc.Host.Models.PropertyGrid.DynamicObjectContextProvider.RegisterDynamicObjectContext(datalist, datagridDataContextID.Replace("DynamicContextID_", ""));

                    Decisions.Web.Mvc.Host.Models.PropertyGrid.DynamicObjectContextProvider.UnRegisterDynamicObjectContext(datagridChildDataContextID.Replace("DynamicContextID_", ""));
                    Decisions.Web.Mvc.Host.Models.PropertyGrid.DynamicObjectContextProvider.RegisterDynamicObjectContext(datalist, datagridChildDataContextID.Replace("DynamicContextID_", ""));
                }
            }
            // Passes the original reference, which is the same array the loop edited, so any
            // change is already included. This call also runs when the lookup returned null or no
            // row matched.
            return DataGridRelaod(dataListObj);
        }

       
    }
}
