/*
 * Backs the dynamic grid widgets of an HTML form by reading, changing and re-storing objects kept
 * in DynamicObjectContextProvider under context ids. Each action takes ids that may carry the
 * "DynamicContextID_" prefix. Lookups use the id as received, while unregister and register strip
 * the prefix, and unregister always runs before register so the new value replaces the old one.
 * Grid edits touch two stores that must stay aligned row for row: the source object array and the
 * processed list of row dictionaries. CSV uploads are read from the request body and handed to
 * getCSVGridDataForSelectedFile.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using TorveNor.Data.ORMapper;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Services.Users;
using TorveNor.Data.Security;
using TorveNor.Data;
using System.Data.SqlClient;
using TorveNor;
using TorveNor.Utilities.Settings;
using Decisions.Web.Mvc.Host.Models;
using Decisions.Web.Security;
using Decisions.Portal.ViewModels;
using Decisions.Web.Mvc.Host.Models.PropertyGrid;
using TorveNor.Utilities.ConfigurationStorage;
using System.ServiceModel;
using System.Web.ApplicationServices;
using TorveNor.Design.Form;
using Newtonsoft.Json;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using System.Data.OleDb;
using CoreServicesClients.Net.Net;
using TorveNor.Utilities.Sql;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class FormController : Controller
    {
        /// <summary>
        /// Process the dynamic grid records
        /// </summary>
        public JsonResult ProcessDynamicDataGridRecords(string contextIDForFormData, string contextIDForProcessedData, string rowId, String operationMode)
        {
            //delete operation
            if (operationMode == "delete")
            {
                // If existing data is of type Dynamic 
                dynamic sourceDataRegisteredObject = DynamicObjectContextProvider.GetRegisteredObject(contextIDForFormData);
                // Both stores are needed for a delete; if either lookup returns null, control
                // falls through to the empty JSON result at the end.
                dynamic processedDataRegisteredObject = DynamicObjectContextProvider.GetRegisteredObject(contextIDForProcessedData);
                if (sourceDataRegisteredObject != null && processedDataRegisteredObject != null)
                {
                    // The source array is copied into a list so a row can be removed and a shorter
                    // array registered in its place.
                    object[] returnData = (object[])sourceDataRegisteredObject;
                    List<object> _sourceData = new List<object>();
                    _sourceData.AddRange(returnData);

                    // rowId is one-based, so "3" removes index 2 here and in the processed list
                    // below, which keeps the two stores aligned.
                    _sourceData.RemoveAt(Convert.ToInt32(rowId) - 1);
                    //Remove the previously registered context of source data
                    DynamicObjectContextProvider.UnRegisterDynamicObjectContext(contextIDForFormData.Replace("DynamicContextID_", string.Empty));
                    //Register it again with the updated data 
                    DynamicObjectContextProvider.RegisterDynamicObjectContext(_sourceData.ToArray(), contextIDForFormData.Replace("DynamicContextID_", string.Empty));

                    //Remove the previously registered context of processed data
                    ((List<Dictionary<string, object>>)processedDataRegisteredObject).RemoveAt(Convert.ToInt32(rowId) - 1);
                    // The processed list was already changed in place, so the same instance is
                    // registered again under the stripped id.
                    DynamicObjectContextProvider.UnRegisterDynamicObjectContext(contextIDForProcessedData.Replace("DynamicContextID_", string.Empty));
                    DynamicObjectContextProvider.RegisterDynamicObjectContext(processedDataRegisteredObject, contextIDForProcessedData.Replace("DynamicContextID_", string.Empty));
                    // Reading the object back returns what is now registered, and its rows become
                    // the response data.
                    processedDataRegisteredObject = DynamicObjectContextProvider.GetRegisteredObject(contextIDForProcessedData);
                    // The remaining processed rows are sent back as an array with GET allowed, so
                    // the grid can redraw without the deleted row.
                    DecisionsJsonResult jsonResult= new DecisionsJsonResult()
                    {
                        Data = processedDataRegisteredObject.ToArray(),
                        JsonRequestBehavior = JsonRequestBehavior.AllowGet
                    };
                    return jsonResult;
                }
            }
           
            //edit operation
            else if (operationMode == "edit")
            {
                // Edit makes no changes and only returns the current processed rows.
                dynamic processedDataRegisteredObject = DynamicObjectContextProvider.GetRegisteredObject(contextIDForProcessedData);
                // If existing data is of type Dynamic 
                DecisionsJsonResult jsonResult = new DecisionsJsonResult()
                {
                    Data = processedDataRegisteredObject.ToArray(),
                    
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet
                };
                return jsonResult;

            }
            
            // Reached for any other operationMode, and for a delete when either stored object is
            // missing.
            return Json(string.Empty);

        }

        /// <summary>
        /// Update the edited cell value of dynamic datagrid
        /// </summary>
        public JsonResult UpdateEditedCellValueDynamicDataGrid(string contextIDForFormData, string contextIDForProcessedData, string rowId, string colId, string colName, string newValue)
        {
           
            // The processed store is fetched before its context is unregistered further down, so
            // the local reference still holds the rows.
            dynamic sourceDataRegisteredObject = DynamicObjectContextProvider.GetRegisteredObject(contextIDForFormData);
            dynamic processedDataRegisteredObject = DynamicObjectContextProvider.GetRegisteredObject(contextIDForProcessedData);
            // With no source object, nothing is changed and the response data is null.
            if (sourceDataRegisteredObject != null)
            {
                dynamic[] arrUpdated = (object[])sourceDataRegisteredObject;
                // A one-based rowId is made zero-based, e.g. "2" becomes "1"; "0" and negative
                // values are left as they are.
                if (Convert.ToInt32(rowId) > 0)
                    rowId = (Convert.ToInt32(rowId) - 1).ToString();
                
                // cnt counts non-null elements, so rowId is matched against rows as the grid shows
                // them, skipping null slots.
                int cnt = -1;
                for (int j = 0; j < arrUpdated.Length; j++)
                {
                    if (arrUpdated[j] != null)
                    {
                        cnt = cnt + 1;
                        if (cnt.ToString().Equals(rowId))
                        {
                            // After a match, cnt is reused to hold the array index, e.g. for [a,
                            // null, b] and rowId "1" it becomes 2.
                            cnt = j;
                            break;
                        }
                    }
                }
                if (cnt > -1)
                {
                    object objTemp = arrUpdated[cnt];
                    // colName must be a public property name on the row object's type, which is
                    // read through reflection.
                    PropertyInfo myPropInfo = objTemp.GetType().GetProperty(colName);
                    Type propType = TorveNor.Utilities.TypeUtilities.FindTypeByFullName(myPropInfo.PropertyType.ToString(), true);
                    object propValue = string.Empty;
                    // Enum properties are detected by their base type's full name and parsed
                    // ignoring case, so "active" matches an Active member.
                    if (propType.BaseType != null && propType.BaseType.FullName == typeof(Enum).ToString())
                    {
                        propValue = Enum.Parse(propType, newValue, true);
                    }
                    else
                    {
                        Type underlyingType = Nullable.GetUnderlyingType(myPropInfo.PropertyType);
                        // For a nullable property, empty input becomes null; otherwise the text is
                        // converted to the underlying type, e.g. "42" to 42 for an int? property.
                        propValue = (underlyingType != null && string.IsNullOrEmpty(newValue)) ? null : Convert.ChangeType(newValue, underlyingType ?? myPropInfo.PropertyType);
                    }
                    // arrUpdated refers to the same array as sourceDataRegisteredObject, so this
                    // change also appears in the response below.
                    myPropInfo.SetValue(objTemp, propValue, null);
                    arrUpdated[cnt] = objTemp;

                    //Remove the previously registered context of source data
                    DynamicObjectContextProvider.UnRegisterDynamicObjectContext(contextIDForFormData.Replace("DynamicContextID_", string.Empty));
                    //Register it again with the updated data 
                    DynamicObjectContextProvider.RegisterDynamicObjectContext(arrUpdated, contextIDForFormData.Replace("DynamicContextID_", string.Empty));
                    //Remove the previously registered context of processed data
                    DynamicObjectContextProvider.UnRegisterDynamicObjectContext(contextIDForProcessedData.Replace("DynamicContextID_", string.Empty));
                    //Register it again with the edited cell updated in its row
                    processedDataRegisteredObject[Convert.ToInt32(rowId)][colName] = propValue;
                    // The processed row is indexed by the zero-based rowId directly, not by the
                    // null-skipping source index, and the same converted value is written to both
                    // stores.
                    DynamicObjectContextProvider.RegisterDynamicObjectContext(processedDataRegisteredObject, contextIDForProcessedData.Replace("DynamicContextID_", string.Empty));
                }
            }
            // Returns the source array including the changed element, or null if no source object
            // was registered.
            return new DecisionsJsonResult()
            {
                Data = sourceDataRegisteredObject,
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }
         /// <summary>
        /// Update the selected rows in the register against contextId for any dynamic grid selection
        /// </summary>
        /// <param name="rowId"></param>
        /// <param name="selectedRowContextId"></param>
        public void UpdateDynamicGridSelRow(string rowId, string selectedRowContextId)
        {
                // Replaces whatever was stored under this id with the selected row id string,
                // exactly as the client sent it.
                DynamicObjectContextProvider.UnRegisterDynamicObjectContext(selectedRowContextId.
                    Replace("DynamicContextID_", string.Empty));
                DynamicObjectContextProvider.RegisterDynamicObjectContext(rowId, selectedRowContextId
                    .Replace("DynamicContextID_", string.Empty));
        }
        /// <summary>
        /// Update the selection of checkbox list items in edit grid, for Dynamic items
        /// </summary>
        /// <param name="selList"></param>
        /// <param name="dataContextId"></param>
        /// <param name="selDynamicItemsContextId"></param>
        public void UpdateDynamicCheckBoxListSelection(string selList, string dataContextId, string selDynamicItemsContextId)
        {
            // The registered data must be an array, since its element type is used to build the
            // selection array.
            dynamic dataRegisteredObject = DynamicObjectContextProvider.GetRegisteredObject(dataContextId);
            //process the selected list sent
            string[] selItems = selList.Replace(" ", "").Split(',');
            // Splitting an empty string gives one empty entry, so that case is resized to zero to
            // register an empty selection.
            if (selItems.Length == 1)
            {
                if (selItems[0] == string.Empty)
                {
                    Array.Resize<string>(ref selItems, 0);
                }

            }
            if (dataRegisteredObject != null)
            {
                // The new array uses the same element type as the source, e.g. a selection "0,2"
                // over a Customer[] gives a two-slot Customer[].
                Type dataRegisteredType = ((Array)dataRegisteredObject).GetType().GetElementType();
                Array selDynamicItemsArr = Array.CreateInstance(dataRegisteredType, selItems.Length);
                for (int j = 0; j < selItems.Length; j++)
                {
                    try
                    {
                        if (dataRegisteredObject is Array)
                        {
                            // Each selected entry is an index into the registered array; an entry
                            // that is not a number throws FormatException, is skipped, and leaves
                            // that slot at its default.
                            selDynamicItemsArr.SetValue(dataRegisteredObject[Convert.ToInt32(selItems[j])], j);
                        }
                    }
                    catch (FormatException formatEx)
                    {
                    }
                }
                // The selection array replaces any earlier selection stored under the stripped id,
                // including when it is empty.
                DynamicObjectContextProvider.UnRegisterDynamicObjectContext(selDynamicItemsContextId.Replace("DynamicContextID_", string.Empty));
                DynamicObjectContextProvider.RegisterDynamicObjectContext(selDynamicItemsArr, selDynamicItemsContextId.Replace("DynamicContextID_", string.Empty));
            }
        }
        /// <summary>
        /// Method to Get data from a CSV file and populate the CSV Grid
        /// </summary>
        /// <param name="showHeaders"></param>
        public ActionResult DataForCSVGrid(String showHeaders, String contextId, String fileNameId, string fileTypeId)
        {
            // The upload field qqfile carries the file name, and the file's bytes come from the
            // request body.
            string filename = Request["qqfile"];
            // The type is the text after the last dot, e.g. "data.csv" gives "csv"; a name with no
            // dot gives the whole name.
            string _fileTypeId = filename.Split('.').Last();

            // The file name and derived type are both stored so other calls can read them later by
            // their context ids.
            DynamicObjectContextProvider.UnRegisterDynamicObjectContext(fileNameId.Replace("DynamicContextID_", string.Empty));
            DynamicObjectContextProvider.RegisterDynamicObjectContext(filename, fileNameId.Replace("DynamicContextID_", string.Empty));

            DynamicObjectContextProvider.UnRegisterDynamicObjectContext(fileTypeId.Replace("DynamicContextID_", string.Empty));
            DynamicObjectContextProvider.RegisterDynamicObjectContext(_fileTypeId, fileTypeId.Replace("DynamicContextID_", string.Empty));

            // The body is read into a buffer sized to the full stream length with a single Read
            // call.
            var fileBytes = new byte[Request.InputStream.Length];
            long lengthOfStream = Request.InputStream.Read(fileBytes, 0, (int)Request.InputStream.Length);
            // The derived extension, not the fileTypeId parameter, decides how the bytes are
            // parsed; fileTypeId is only a storage key.
            var result = getCSVGridDataForSelectedFile(_fileTypeId, fileBytes, (int)Request.InputStream.Length, showHeaders, contextId);
            
            return Json(result);
        }
    }
}
