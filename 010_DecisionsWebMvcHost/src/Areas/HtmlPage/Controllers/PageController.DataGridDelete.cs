/*
 * Removes one row from a data grid whose rows are kept as an object array registered under a
 * context id. It clears that row's slot to null, re-registers the array under both ids packed into
 * the editing context id, and returns the reloaded grid.
 */
using System;
using System.Web;
using System.Web.Mvc;

using TorveNor;
using TorveNor.Design.Form;

using Decisions.Form;
using Decisions.Uam.Rendering;
using TorveNor.ComponentData.Rendering.Metadata;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using Decisions.Web.Mvc.Host.Utils;
using Decisions.Web.Mvc.Host.Models.PropertyGrid;


namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {
        public JsonResult DeleteDataGridFromEditorContext(string editingContextId, string rowId)
        {

            // The editing context id holds two registered ids separated by '$': first the grid's
            // array context, then a second context that is also re-registered with the same array.
            string dynamicContextId = editingContextId.Split('$')[0];
            string oldData = editingContextId.Split('$')[1];

            var dynamicContext = DynamicObjectContextProvider.GetRegisteredObject(dynamicContextId);
            var oldDynamicObjectValues = DynamicObjectContextProvider.GetRegisteredObject(oldData);
            if (dynamicContext != null)
            {
                var array = (object[])dynamicContext;
                // Row ids above zero are treated as one-based, so both "0" and "1" select the
                // first remaining row.
                if (Convert.ToInt32(rowId) > 0) rowId = (Convert.ToInt32(rowId) - 1).ToString();
                int cnt = -1;
                bool found = false;
                // Deleted rows stay as null slots, so rowId counts only non-null entries. For [A,
                // null, B, C] and rowId "3", the count reaches 2 at index 3, so C is cleared.
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i] != null)
                    {
                        cnt++;
                        if (cnt.ToString().Equals(rowId))
                        {
                            cnt = i;
                            found = true;
                            break;
                        }
                    }
                }
                if (found && cnt > -1)
                {
                    array[cnt] = null;
                    DynamicObjectContextProvider.UnRegisterDynamicObjectContext(dynamicContextId.Replace("DynamicContextID_", ""));
                    DynamicObjectContextProvider.RegisterDynamicObjectContext(array, dynamicContextId.Replace("DynamicContextID_", ""));

                    DynamicObjectContextProvider.UnRegisterDynamicObjectContext(oldData.Replace("DynamicContextID_", ""));
                    DynamicObjectContextProvider.RegisterDynamicObjectContext(array, oldData.Replace("DynamicContextID_", ""));
                }
            }
            // The array is changed in place, so the reload sees the cleared slot.
            return DataGridRelaod(dynamicContext);
        }
    }
}
