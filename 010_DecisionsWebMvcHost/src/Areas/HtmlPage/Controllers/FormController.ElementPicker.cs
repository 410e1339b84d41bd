/*
 * Builds the data for an element picker and gathers form components for rule handling. The picker
 * action reads a context-provider snapshot for the given editing context and path, and takes an
 * element-type list and an intersect filter from its editor configuration. It then asks
 * configuration storage for tree items under the user's root folders. GetChildItems walks that
 * tree recursively and joins element names and ids into two '#'-separated strings, which are
 * returned as JSON. The rules action indexes the shared form components by name. The fields hold
 * per-controller rule caches and a mobile-request flag.
 */
using Decisions.Silverlight.UI.Core.PageModel;
using Decisions.Web.Mvc.Host.MVC.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Decisions.Web.Mvc.Host.Models.PropertyGrid;
using CoreServicesClients;
using System.Reflection.Emit;
using System.Web;
using System.IO;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Web.UI.WebControls;
using Decisions.DropDownWindow;
using Microsoft.CSharp;
using System.Linq.Expressions;
using Decisions.Web.Mvc.Host.Helpers;
using System.Windows;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using Decisions.Silverlight.UI.Forms;
using TorveNor.ServiceLayer;
using TorveNor.Design.Flow.Mapping;
using Decisions.Web.Mvc.Host.Models.Workbench;
using Decisions.Silverlight.UI.Forms.Controls;
using Decisions.Web.Mvc.Host.Models.PageDesigner;
using Decisions.RESTWrapper.Forms;
using Decisions.Silverlight.UI.Forms.Dialogs;
using Decisions.Silverlight.UI.Forms.Interfaces;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers;
using Decisions.HtmlForms.Interfaces;
using Newtonsoft.Json.Linq;
using Decisions.Web.MVC.Host;
using Decisions.Web.Security;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class FormController : Controller
    {
        //
        // GET: /HtmlPage/Form/

        public ActionResult RunCustomRulesOnEvents(String eventname, String currentvalue, String componentname, string currentdataname)
        {
            // The cast assumes the shared RulesData entry under "Root" holds a
            // SilverFormComponentBase; a missing key or another type throws.
            SilverFormComponentBase form = (SilverFormComponentBase)Helpers.Helpers.RulesData["Root"];

            IEnumerable<SilverFormComponentBase> formComponents = form.GetChildrenAndSelf<SilverFormComponentBase>();
            var customRules = new List<FormCustomRule>();
            // Without a "CUSTOMRULES" entry, customRules stays an empty list.
            if (Helpers.Helpers.RulesData.ContainsKey("CUSTOMRULES"))
                customRules = Helpers.Helpers.RulesData["CUSTOMRULES"];

            Dictionary<string, object> formComponentsDictionary = new Dictionary<string, object>();
            foreach (var item in formComponents)
            {
                // Unnamed components are skipped. For duplicate names, the first component wins
                // because later ones fail the ContainsKey check.
                if (item.ComponentName == null)
                    continue;
                if (!formComponentsDictionary.ContainsKey(item.ComponentName))
                    formComponentsDictionary.Add(item.ComponentName, item);

            }





            return null;
        }

        public JsonResult LoadElementRegistrationPickerItems(string editingContextId, string path)
        {
            var elementForTree = new ElementForTree();
            var elementRegistrationPickerItems = new List<string>();

            var userContext = UserContextHolder.GetCurrentUserContext();

            // path is comma-separated, so "a,b" becomes the segments ["a","b"] passed to
            // GetPartialSnapshot.
            var pathArray = path.Split(',');

            var client = new TorveNor.Design.Properties.ContextProviderServiceClient();
            TorveNor.Design.Properties.ContextProviderNode node = client.GetPartialSnapshot(UserContextHolder.GetCurrentUserContext(), editingContextId, pathArray);

            var folderClient = new TorveNor.ServiceLayer.Services.Folder.FolderServiceClient();

            // The ids of the user's root folders are the starting points for GetElementsForTree.
            var foldersList = folderClient.GetMyRootFolders(userContext);




            foreach (var folder in foldersList)
            {

                elementRegistrationPickerItems.Add(folder.FolderID);
            }



            var contextParameterModel = new ContextProviderNodeModel();
            contextParameterModel.EditingContextID = editingContextId;
            contextParameterModel.ContextProviderNode = node;
            contextParameterModel.Path = pathArray;





            var configStorage = new TorveNor.ServiceLayer.Services.ConfigurationStorage.ConfigurationStorageServiceClient();
            // EditorConfigurationValues must have at least two entries, with index 0 holding an
            // ElementType[] and index 1 an IntersectFilter. Otherwise indexing or the casts throw.
            TorveNor.ServiceLayer.Services.ConfigurationStorage.ElementType[] propertyElementTypes =
                (TorveNor.ServiceLayer.Services.ConfigurationStorage.ElementType[])contextParameterModel.ContextProviderNode.EditorConfigurationValues[0].OutputValue;
            TorveNor.ServiceLayer.Services.ConfigurationStorage.IntersectFilter propertyElementFilter =
                (TorveNor.ServiceLayer.Services.ConfigurationStorage.IntersectFilter)contextParameterModel.ContextProviderNode.EditorConfigurationValues[1].OutputValue;

            var treeItems = configStorage.GetElementsForTree(userContext, elementRegistrationPickerItems.ToArray(),
                    false, true, propertyElementTypes, propertyElementFilter);

            // returnArray stays null when no tree items exist or none of them reach an element, so
            // the JSON data is null.
            string[] returnArray = null;
            if (treeItems.Length > 0)
            {
                foreach (ElementForTree treeItem in treeItems)
                {
                    // The array is passed through each call and reassigned, because GetChildItems
                    // may create it on the first element it meets.
                    returnArray = GetChildItems(treeItem, returnArray, editingContextId, path);
                }
            }




            // AllowGet is needed because MVC otherwise refuses JSON responses to GET requests.
            return new DecisionsJsonResult { Data = returnArray, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        /// <summary>
        /// Recurses through folders and appends each element found, depth-first, to a two-slot
        /// accumulator. Slot 0 holds the names and slot 1 holds the ids.
        /// </summary>
        private string[] GetChildItems(ElementForTree treeItem, string[] elementRegistrationPickerItems, string editingContextId, string path)
        {
            if (!treeItem.IsElement)
            {

                var userContext = UserContextHolder.GetCurrentUserContext();

                var pathArray = path.Split(',');

                var client = new TorveNor.Design.Properties.ContextProviderServiceClient();
                // The snapshot and the filter are fetched again for every folder visited, so each
                // nested level makes its own service calls.
                TorveNor.Design.Properties.ContextProviderNode node = client.GetPartialSnapshot(UserContextHolder.GetCurrentUserContext(), editingContextId, pathArray);



                var contextParameterModel = new ContextProviderNodeModel();
                contextParameterModel.EditingContextID = editingContextId;
                contextParameterModel.ContextProviderNode = node;
                contextParameterModel.Path = pathArray;





                var configStorage = new TorveNor.ServiceLayer.Services.ConfigurationStorage.ConfigurationStorageServiceClient();
                TorveNor.ServiceLayer.Services.ConfigurationStorage.ElementType[] propertyElementTypes =
                    (TorveNor.ServiceLayer.Services.ConfigurationStorage.ElementType[])contextParameterModel.ContextProviderNode.EditorConfigurationValues[0].OutputValue;
                TorveNor.ServiceLayer.Services.ConfigurationStorage.IntersectFilter propertyElementFilter =
                    (TorveNor.ServiceLayer.Services.ConfigurationStorage.IntersectFilter)contextParameterModel.ContextProviderNode.EditorConfigurationValues[1].OutputValue;

                // Every sub-node, whether folder or element, goes back through GetChildItems.
                // Folders recurse further and elements are appended.
                var SubNodes = configStorage.GetSubElementsForTree(userContext, treeItem.Id,
                    true, propertyElementTypes, propertyElementFilter);
                foreach (var subNode in SubNodes)
                {
                    elementRegistrationPickerItems = GetChildItems(subNode, elementRegistrationPickerItems, editingContextId, path);
                }

            }
            else
            {
                if (elementRegistrationPickerItems == null)
                {
                    // Concatenating a null string in C# yields the other operand, so the first
                    // element's name and id are stored without a leading separator.
                    elementRegistrationPickerItems = new string[2];
                    elementRegistrationPickerItems[0] = elementRegistrationPickerItems[0] + treeItem.Name;
                    elementRegistrationPickerItems[1] = elementRegistrationPickerItems[1] + treeItem.Id;
                }
                else
                {
                    // Later elements are appended after a '#'. For example, elements A (id 1) and
                    // B (id 2) give ["A#B", "1#2"].
                    elementRegistrationPickerItems[0] = elementRegistrationPickerItems[0] + "#" + treeItem.Name;
                    elementRegistrationPickerItems[1] = elementRegistrationPickerItems[1] + "#" + treeItem.Id;
                }
            }

            return elementRegistrationPickerItems;
        }

        /// <summary>
        /// Starts as null for each controller instance. Holds a rule together with a nullable bool,
        /// keyed by string.
        /// </summary>
        internal Dictionary<string, Tuple<FormVisibilityRule, bool?>> visibilityRulesCache = null;
        /// <summary>
        /// Maps a string key to a list of strings for visibility rules. It is null until assigned
        /// elsewhere in the class.
        /// </summary>
        internal Dictionary<string, List<string>> componentVisibilityRules = null;
        /// <summary>
        /// Same shape as componentVisibilityRules, used for enable rules.
        /// </summary>
        internal Dictionary<string, List<string>> componentEnableRules = null;
        /// <summary>
        /// This instance field initializer runs when each controller is constructed, so the flag
        /// reflects the request current at that time.
        /// </summary>
        private readonly bool isMobileRequest = Decisions.Web.MVC.Host.Controllers.HomeController.IsMobileRequest();
    }
}
