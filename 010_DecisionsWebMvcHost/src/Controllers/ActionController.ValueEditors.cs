/*
 * Builds property-grid editors for values and returns them as the PropertyGrid partial view. Each
 * action first gets an editing context id, registers an editor for it with
 * ContextProviderServiceClient, takes a snapshot under the registered id, and wraps the id and
 * snapshot in a ContextProviderNodeModel. OpenEditorWithValues reads its value from TempData, so
 * one of the Save…InTempData methods must store the contact under the matching key beforehand.
 * EditDataGridWithValues instead looks up a registered list and item index through
 * DynamicObjectContextProvider.
 */
using System;
using System.Web.Mvc;
using Decisions.Web.Security;
using TorveNor.Design.Form;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Services.Organization;
using TorveNor.ServiceLayer.Utilities;
using Decisions.Web.Mvc.Host.Models.PropertyGrid;
using ReflectionContextProvider = TorveNor.Design.Properties.ReflectionContextProvider;

namespace Decisions.Web.Mvc.Host.Controllers
{
    public partial class ActionController : System.Web.Mvc.Controller
    {
        #region EditValueAndOpenEditor

        // Init Editor with value from designer and Id of prop which we need to edit and open editor.
        public ActionResult EditValueAndOpenEditor(string editorId, string pathString, int itemIndex, string callbackOfAdvancedDialog)
        {
            // The comma-separated path becomes the segment array for the property lookup, e.g.
            // "a,b" gives ["a","b"]; a null pathString throws here.
            var splittedStringPath = pathString.Split(new[] { ',' });

            ContextProviderServiceClient contextProvider = new ContextProviderServiceClient();
            var contextId = contextProvider.CreateContextForPropertyWithIndex(UserContextHolder.GetCurrentUserContext(), editorId, splittedStringPath, itemIndex);
            // The raw context id is not used directly: registering it yields the editing id, which
            // the snapshot call and the model both use.
            var editingContextId = contextProvider.RegisterEditor(UserContextHolder.GetCurrentUserContext(), contextId);
            var contextProviderNode = contextProvider.GetSnapshot(UserContextHolder.GetCurrentUserContext(), editingContextId);
            ContextProviderNodeModel contextProviderNodeModel = new ContextProviderNodeModel();
            contextProviderNodeModel.EditingContextID = editingContextId;
            contextProviderNodeModel.ContextProviderNode = contextProviderNode;
            // The callback name goes to the view through ViewData so the dialog can call it back;
            // the same is done in the other two actions.
            this.ViewData["CallbackOfAdvancedDialog"] = callbackOfAdvancedDialog;
            ViewBag.IsMobileRequest = isMobileRequest;
            return PartialView("PropertyGrid/PropertyGridView", contextProviderNodeModel);
        }
        #endregion

        #region OpenEditorWithValues

        /// <summary>
        /// Each save method writes to the TempData key that the matching case in
        /// OpenEditorWithValues reads, so the key strings in both places must stay identical.
        /// </summary>
        public void SaveAddressInTempData(Address address)
        {
            this.TempData["AddressForOpenEditorWithValues"] = address;
        }
        public void SavePhoneInTempData(Phone phone)
        {
            this.TempData["PhoneForOpenEditorWithValues"] = phone;
        }
        public void SaveEmailAddressInTempData(EmailAddress emailAddress)
        {
            this.TempData["EmailForOpenEditorWithValues"] = emailAddress;
        }
        public void SaveImAddressInTempData(InstantMessengerAddress imAddress)
        {
            this.TempData["ImForOpenEditorWithValues"] = imAddress;
        }
        public void SaveOtherContactInTempData(OtherContact otherContact)
        {
            this.TempData["OtherContactForOpenEditorWithValues"] = otherContact;
        }

        // Init Editor with values and open editor. In values we set type of contact and after this prepare default control for contact.
        public ActionResult OpenEditorWithValues(string typeOfContact, string callbackOfAdvancedDialog)
        {
            // An unrecognised typeOfContact leaves this as a bare object, which is still passed to
            // the editor.
            object editValue = new object();

            switch (typeOfContact)
            {
                case "Address":
                    // If the TempData entry is missing or holds another type, the as-cast gives
                    // null and null is what gets edited.
                    editValue = this.TempData["AddressForOpenEditorWithValues"] as Address;
                    break;
                case "Phone":
                    editValue = this.TempData["PhoneForOpenEditorWithValues"] as Phone;
                    break;
                // The case label and the TempData key differ in wording, so "Email" reads
                // EmailForOpenEditorWithValues and "IM" reads ImForOpenEditorWithValues.
                case "Email":
                    editValue = this.TempData["EmailForOpenEditorWithValues"] as EmailAddress;
                    break;
                case "IM":
                    editValue = this.TempData["ImForOpenEditorWithValues"] as InstantMessengerAddress;
                    break;
                case "OtherContact":
                    editValue = this.TempData["OtherContactForOpenEditorWithValues"] as OtherContact;
                    break;
            }

            FormEditServiceClient formEditServiceClient = new FormEditServiceClient();
            ContextProviderServiceClient contextProvider = new ContextProviderServiceClient();

            AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();
            // The value is wrapped in a DataPair named "Input" to get an edit-object context,
            // which is then registered as an editor like in EditValueAndOpenEditor.
            var editingContextId = formEditServiceClient.GetEditObjectContext(userContext, new DataPair() { Name = "Input", OutputValue = editValue });
            string editorId = contextProvider.RegisterEditor(userContext, editingContextId);
            ContextProviderNode contextProviderNode = contextProvider.GetSnapshot(userContext, editorId);
            var contextProviderNodeModel = new ContextProviderNodeModel();
            contextProviderNodeModel.EditingContextID = editorId;
            contextProviderNodeModel.ContextProviderNode = contextProviderNode;
            this.ViewData["CallbackOfAdvancedDialog"] = callbackOfAdvancedDialog;
            ViewBag.IsMobileRequest = isMobileRequest;
            return PartialView("PropertyGrid/PropertyGridView", contextProviderNodeModel);
        }
        #endregion

        #region EditDataGridWithValues

        // Init Editor with values and open editor. Set type of object and prepare default control
        public ActionResult EditDataGridWithValues(string editingContextId, string callbackOfAdvancedDialog)
        {
            // When no list is registered under the first id, this bare object is what the editor
            // opens.
            object editValue = new object();

            // editingContextId holds two registration ids, list then index, e.g. "L1, I1" becomes
            // ["L1","I1"]; with fewer than two parts the second lookup throws.
            var contextArray = editingContextId.Replace(" ", "").Split(',');
            var listObject = DynamicObjectContextProvider.GetRegisteredObject(contextArray[0]);
            var itemIndex = DynamicObjectContextProvider.GetRegisteredObject(contextArray[1]);
            if (listObject != null)
            {
                // The registered list must be an object array, otherwise this cast throws.
                var objects = (object[])listObject;
                int index = Convert.ToInt32(itemIndex);
                if (objects.Length >= index)
                {
                    // A positive index is reduced by one, so it counts non-null entries from zero.
                    if (Convert.ToInt32(itemIndex) > 0)
                        itemIndex = (Convert.ToInt32(itemIndex) - 1).ToString();
                    int realIndex = -1;
                    // Only non-null entries are counted, so gaps in the array are skipped.
                    // Example: objects [a, null, b] and index 2 give itemIndex "1"; i=0 sets
                    // realIndex to 0, i=2 sets it to 1, which matches, so realIndex becomes the
                    // array position 2 and b is edited.
                    for (int i = 0; i < objects.Length; i++)
                    {
                        if (objects[i] != null)
                        {
                            realIndex++;
                            // The comparison is done on strings, because itemIndex is held as an
                            // object and becomes a string after the decrement.
                            if (realIndex.ToString().Equals(itemIndex))
                            {
                                realIndex = i;
                                break;
                            }
                        }
                    }
                    if (realIndex > -1) // found property
                    {
                        editValue = objects[realIndex];
                    }
                }
            }

            FormEditServiceClient formEditServiceClient = new FormEditServiceClient();
            ContextProviderServiceClient contextProvider = new ContextProviderServiceClient();
            AbstractUserContext userContext = UserContextHolder.GetCurrentUserContext();
            var editObjectContextId = formEditServiceClient.GetEditObjectContext(userContext,
                new DataPair() { Name = "Input", OutputValue = editValue });
            string editorId = contextProvider.RegisterEditor(userContext, editObjectContextId);
            new ReflectionContextProvider(editValue);

            // The snapshot is taken with the registered editor id, the same id stored in the model
            // for later calls.
            ContextProviderNode contextProviderNode = contextProvider.GetSnapshot(userContext, editorId);
            var contextProviderNodeModel = new ContextProviderNodeModel();
            contextProviderNodeModel.EditingContextID = editorId;
            contextProviderNodeModel.ContextProviderNode = contextProviderNode;
            this.ViewData["CallbackOfAdvancedDialog"] = callbackOfAdvancedDialog;
            ViewBag.IsMobileRequest = isMobileRequest;
            return PartialView("PropertyGrid/PropertyGridView", contextProviderNodeModel);
        }

        #endregion
    }
}
