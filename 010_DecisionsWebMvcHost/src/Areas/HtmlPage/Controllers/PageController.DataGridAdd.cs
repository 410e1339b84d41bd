/*
 * Appends the object being edited in a form editor to a data grid and returns the grid
 * re-rendered. One composite editingContextId carries every key, separated by '$': an edit extract
 * id, a comma list of index ids, a data grid context id and a property grid context id. The edited
 * value is fetched from the form edit service and checked against an optional entity-ID rule kept
 * in TempData. It is then appended to the property grid's objects, which are registered again
 * under both grid context ids before DataGridRelaod renders them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.Design.Form;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Utilities.Data;
using TorveNor.Design.Report;
using TorveNor.Design.Report.Service.Comunication;
using Decisions.Web.Mvc.Host.Models.PropertyGrid;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.ServiceLayer.Helpers;
using Decisions.Web.Security;
using TorveNor;
using System.Reflection;
using TorveNor.Design.Properties;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {
        public JsonResult AddDataGridFromEditorContext(string editingContextId, string rowId, string EntityId)
        {
            FormEditServiceClient formEditService = new FormEditServiceClient();
            // For "A$x, y$G$P" this gives "A" here, ["x","y"] for indexId, "G" as the grid context
            // and "P" as the property grid context; fewer than four segments throws
            // IndexOutOfRangeException at the later indexing.
            string objectEditExtractId = editingContextId.Split('$')[0];

            string[] indexId = editingContextId.Split('$')[1].Replace(" ", "").Split(',');

            AbstractUserContext objUserContext = UserContextHolder.GetCurrentUserContext();
            DataPair dtEditValue = formEditService.GetEditedObject(objUserContext, objectEditExtractId);
            dynamic objoutputvalue = dtEditValue.OutputValue; 

            object[] arrrowvalue = null;
            // Reading TempData marks the entry for removal after this request, so writing it back
            // keeps the type for the next call; EntityIDField is kept the same way below.
            DecisionsType baseType = (DecisionsType)TempData["TypeObj"];
            TempData["TypeObj"] = baseType;
            var EntityIDField = string.Empty;

            if(TempData["EntityIDField"] != null) {
                EntityIDField = TempData["EntityIDField"].ToString();
                TempData["EntityIDField"] = EntityIDField;
            }

            // When an entity ID property is configured and the edited object has it, a null or
            // empty value (Convert.ToString turns null into "") makes the action return null
            // before any registered context changes, so no row is added.
            if (!string.IsNullOrEmpty(EntityIDField))
            {
                System.Reflection.PropertyInfo[] props = objoutputvalue.GetType().GetProperties();
                var prop = props.FirstOrDefault(p => p.Name == EntityIDField);

                if (prop != null)
                {
                    var value = Convert.ToString(prop.GetValue((object)objoutputvalue));

                    if (string.IsNullOrEmpty(value))
                    {
                        return null;
                    }
                }
            }

            var settings = DynamicObjectContextProvider.GetRegisteredObject(indexId[0]);

            if (settings != null)
            {
                var rows = (object[]) settings;


                arrrowvalue = new object[rows.Length + 1];

                for (int i = 0; i < rows.Length; i++)
                {
                    arrrowvalue[i] = rows[i];
                }

                arrrowvalue[rows.Length] = objoutputvalue;

                DataDescription[] dsc = DataUtilities.GetDataDescriptionsForType(baseType, DataDescriptionType.Property);

                ReportRow row = new ReportRow();

                List<DataPair> withProperties=new List<DataPair>();
                Type rowType = rows.GetType().GetElementType();;
                foreach (var propertyName in dsc)
                {
                    DataPair pair = new DataPair();
                    pair.Name = propertyName.Name;
                    pair.OutputValue = DataUtilities.GetValue(objoutputvalue, propertyName.Name);
                    withProperties.Add(pair);
                }
                DataPair pairEntireRow = new DataPair();
                pairEntireRow.Name = "RowValue";
                pairEntireRow.OutputValue = objoutputvalue;
                withProperties.Add(pairEntireRow);
                row.Data = withProperties.ToArray();
                if(!String.IsNullOrEmpty(EntityId)) {
                    EntityReportAction openAction = new EntityReportAction();
                    openAction.EntityID = Convert.ToString(DataUtilities.GetValue(objoutputvalue, EntityId));
                    openAction.EntityTypeName = rows.GetType().GetElementType().FullName;
                    row.EntityActions = new EntityReportAction[]{openAction};
                }
            }

            dynamic objPropertyGridContext = DynamicObjectContextProvider.GetRegisteredObject(editingContextId.Split('$')[3]);

            dynamic objDataGridContext =DynamicObjectContextProvider.GetRegisteredObject(editingContextId.Split('$')[2]);

            // The new list starts from the property grid's current objects; a null property grid
            // context makes AddRange throw ArgumentNullException.
            List<object> lstDataGrid = new List<object>();
            lstDataGrid.AddRange((object[])objPropertyGridContext);
            lstDataGrid.Add(objoutputvalue);

            // Both contexts are replaced with the same contents so the property grid and data grid
            // stay in step; registering uses the id with its "DynamicContextID_" prefix removed,
            // while lookups use the full segment.
            DynamicObjectContextProvider.UnRegisterDynamicObjectContext(editingContextId.Split('$')[3].Replace("DynamicContextID_", ""));
            DynamicObjectContextProvider.RegisterDynamicObjectContext( lstDataGrid.ToArray(), editingContextId.Split('$')[3].Replace("DynamicContextID_", ""));

            DynamicObjectContextProvider.UnRegisterDynamicObjectContext(editingContextId.Split('$')[2].Replace("DynamicContextID_", ""));
            DynamicObjectContextProvider.RegisterDynamicObjectContext(lstDataGrid.ToArray(),editingContextId.Split('$')[2].Replace("DynamicContextID_", ""));

            // The grid context is fetched again after re-registration so the reload renders the
            // list that includes the appended object.
            objDataGridContext =DynamicObjectContextProvider.GetRegisteredObject(editingContextId.Split('$')[2]);
            
            return DataGridRelaod(objDataGridContext);
        }
    }
}
