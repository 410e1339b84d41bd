/*
 * Part of the HtmlPage controller that serves grid data and error handling: it turns a posted
 * collection of entities into JSON rows for a grid, turns exceptions into a logged 500 page or a
 * text reply, logs errors that browser scripts post back, and renders the mobile report picker and
 * the assemblies partial. The grid action depends on the entity type object and id field name that
 * an earlier request left in TempData. It puts both back so that a later reload still finds them.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Collections;
using System.Web.Mvc;
using TorveNor;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Utilities;
using TorveNor.Utilities.Data;
using TorveNor.ServiceLayer.Services.ContextData;
using Newtonsoft.Json;
using Welnotec.Components;

using System.Linq;
using Decisions.Web.MVC.Host.Controllers;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using TorveNor.Design.Report.Service.Comunication;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class PageController : Controller
    {
        /// <summary>
        /// Set once, when the controller instance is constructed, by a static call on the home
        /// controller.
        /// </summary>
        private readonly bool isMobileRequest = HomeController.IsMobileRequest();

        [HttpPost]
        public dynamic DataGridRelaod(dynamic dynamicDataGridData)
        {
            // Reading TempData marks the entry for removal after this request, so writing it
            // straight back keeps it for the next reload. A missing entry gives null here.
            DecisionsType entityType = (DecisionsType)TempData["TypeObj"];
            TempData["TypeObj"] = entityType;

            string entityID = string.Empty;

            // The id field name is optional. When it is absent, entityID stays empty and rows
            // carry no EntityID.
            if (TempData["EntityIDField"] != null)
            {
                entityID = TempData["EntityIDField"].ToString();
                TempData["EntityIDField"] = entityID;
            }

            List<GridColumn> columnHeaders = new List<GridColumn>();

            List<object> gridHeaders = new List<object>();

            List<string> gridColumns = new List<string>();

            #region "define column config"
            // The two fixed leading columns are text, read-only and sortable.
            gridColumns.Add("FirstColumn");

            gridHeaders.Add(new
            {
                name = "FirstColumn",
                hidden = false,
                type = "text",
                editrules = false,
                editable = false,
                sortable = true
            });

            gridColumns.Add("SecondColumn");

            gridHeaders.Add(new
            {
                name = "SecondColumn",
                hidden = false,
                type = "text",
                editrules = false,
                editable = false,
                sortable = true
            });
            #endregion

            IEnumerable enumData = (IEnumerable)dynamicDataGridData;

            // The type's Db data descriptions decide which properties become row fields and in
            // what order.
            DataDescription[] dataDescriptions = DataUtilities.GetDataDescriptionsForType(entityType, DataDescriptionType.Db);

            List<Dictionary<string, object>> jsonRows = new List<Dictionary<string, object>>();

            int rowId = 0;

            string entityTypeFullName = string.Empty;

            foreach (var entity in enumData)
            {
                // Null items in the posted collection are skipped, so they produce no row.
                if (entity != null)
                {
                    #region "Logic to load Grid values"
                    Dictionary<string, object> rowData = new Dictionary<string, object>();

                    entityTypeFullName = string.Empty;
                    int columnIndex = 0;

                    Dictionary<string, object> recordData = new Dictionary<string, object>();

                    foreach (var dataDescription in dataDescriptions)
                    {
                        DataPair pair = new DataPair();
                        pair.Name = dataDescription.Name;

                        // The value is looked up on the entity by the description's name.
                        pair.OutputValue = DataUtilities.GetValue(entity, dataDescription.Name, false, true);
                        columnIndex++;

                        // When two descriptions share a name, recordData keeps the first value,
                        // while rowData below is overwritten and keeps the last.
                        if (!recordData.ContainsKey(pair.Name))
                        {
                            recordData.Add(pair.Name, pair.OutputValue);
                        }

                        // Dates are written day/month/year without leading zeros and with a
                        // four-digit year. Any other value goes through Convert.ToString, and null
                        // becomes an empty string.
                        if (pair.OutputValue != null && pair.OutputValue is DateTime)
                            rowData[pair.Name] = Convert.ToDateTime(pair.OutputValue).ToString("d/M/yyyy");
                        else
                            rowData[pair.Name] = pair.OutputValue == null ? string.Empty : Convert.ToString(pair.OutputValue);
                    }

                    Dictionary<string, string> actionDetail = new Dictionary<string, string>();
                    if (entity != null)
                    {
                        if (!string.IsNullOrEmpty(entityID))
                        {
                            // An id field without a value gives an empty string.
                            actionDetail.Add("EntityID", Convert.ToString(DataUtilities.GetValue(entity, entityID, false, true)));
                        }
                        // The cast requires the TempData type object to be a DecisionsNativeType.
                        // A row's action data then serializes to something like
                        // {"EntityID":"...","EntityTypeName":"..."}.
                        actionDetail.Add("EntityTypeName", ((DecisionsNativeType)entityType).FullName);
                    }
                    string jsonActionData = JsonConvert.SerializeObject(actionDetail);

                    // The action data is stored as a JSON string inside the row, under the hidden
                    // _actions column name.
                    rowData["_actions"] = jsonActionData;

                    jsonRows.Add(rowData);
                    #endregion
                }
            }

            #region "Add grid columns to configuration body"

            for (int index = 0; index < columnHeaders.Count; index++)
            {
                gridColumns.Add(columnHeaders[index].Title);

                string fieldType = string.Empty;
                // Matches assembly-qualified names such as "System.Boolean, mscorlib, ..." by
                // comparing the text before the first comma with the name of bool.
                if (columnHeaders[index].FullTypeName.IndexOf(',') > 1 && columnHeaders[index].FullTypeName.Substring(0, columnHeaders[index].FullTypeName.IndexOf(',')) == typeof(bool).ToString())
                {
                    fieldType = "checkbox";
                    Dictionary<string, string> editOptions = new Dictionary<string, string>();
                    // Checkbox cells map checked to "True" and unchecked to "False".
                    editOptions.Add("value", "True:False");
                    gridHeaders.Add(new
                    {
                        name = columnHeaders[index].FieldName,
                        editable = fieldType,
                        editoptions = editOptions,
                        resizable = true,
                        hidden = !columnHeaders[index].IsVisible,
                        width = columnHeaders[index].Width,
                        sortable = columnHeaders[index].CanSort,
                        align = "left",
                        viewable = false
                    });
                }
                else
                {
                    // Non-boolean columns are resolved by their full type name to find out whether
                    // they are enums.
                    Type enumType = TypeUtilities.FindTypeByFullName(columnHeaders[index].FullTypeName, true);

                    List<string> enumNames = new List<string>();
                    List<object> enumValues = new List<object>();

                    if (enumType.BaseType != null && enumType.BaseType.FullName == typeof(System.Enum).ToString())
                    {
                        fieldType = "select";

                        enumNames.AddRange(Enum.GetNames(enumType));

                        string selecteOptions = string.Empty;

                        foreach (var item in enumNames)
                        {
                            entityTypeFullName = item;
                            if (string.IsNullOrEmpty(selecteOptions))
                            {
                                // Converting the parsed enum value to a string gives its name, so
                                // each option reads "name:name". For an enum with Low and High the
                                // result is "Low:Low;High:High".
                                selecteOptions = Convert.ToString(Enum.Parse(enumType, entityTypeFullName, true)) + ":" + entityTypeFullName;
                            }
                            else
                            {
                                selecteOptions = selecteOptions + ";" + Convert.ToString(Enum.Parse(enumType, entityTypeFullName, true)) + ":" + entityTypeFullName;
                            }
                        }

                        Dictionary<string, string> editOptions = new Dictionary<string, string>();
                        editOptions.Add("value", selecteOptions);
                        gridHeaders.Add(new
                        {
                            name = columnHeaders[index].FieldName,
                            editable = fieldType,
                            editoptions = editOptions,
                            resizable = true,
                            hidden = !columnHeaders[index].IsVisible,
                            width = columnHeaders[index].Width,
                            sortable = columnHeaders[index].CanSort,
                            align = "left",
                            viewable = false
                        });
                    }
                    else
                    {
                        gridHeaders.Add(new
                        {
                            name = columnHeaders[index].FieldName,
                            resizable = true,
                            hidden = !columnHeaders[index].IsVisible,
                            width = columnHeaders[index].Width,
                            sortable = columnHeaders[index].CanSort,
                            align = "left",
                            viewable = false
                        });
                    }
                }
            }

            // These three columns always follow the data columns. _actions and _preview are
            // hidden, and _lastColumn is a visible, unlabelled filler column.
            gridColumns.Add("_actions");
            gridColumns.Add("_preview");
            gridColumns.Add("_lastColumn");

            gridHeaders.Add(new
            {
                name = "_actions",
                hidden = true
            });

            gridHeaders.Add(new
            {
                name = "_preview",
                hidden = true
            });

            gridHeaders.Add(new
            {
                name = "_lastColumn",
                label = "",
                sortable = false,
                hidden = false,
                resizable = false,
                hidable = false,
                searchable = false,
                search = false
            });

            // Adds up the widths of visible headers. The fixed columns and _lastColumn have no
            // width member, so binding item.width throws, and the empty catch skips them.
            foreach (dynamic item in gridHeaders)
            {
                if (!(bool)item.hidden)
                {
                    try
                    {
                        rowId = rowId + Convert.ToInt32(item.width);
                    }
                    catch (Exception) { }
                }
            }

            #endregion

            // Only the row array is sent back. The JSON allows GET as well as POST.
            return Json(jsonRows.ToArray(), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// A null exception yields a null result instead of a view.
        /// </summary>
        public ActionResult CommonErrorPage(Exception exception)
        {
            if (exception == null)
            {
                return null;
            }

            // The exception is logged before it is unwrapped, so the log keeps the outermost
            // exception.
            Log log = new Log("Portal Load_Error");
            log.LogException(null, exception);
            var errorModel = new ErrorModel();

            // An HttpUnhandledException wrapper is replaced by its direct inner exception. Any
            // other exception is reduced to its innermost base exception.
            if ((exception is HttpUnhandledException) && exception.InnerException != null)
            {
                exception = exception.InnerException;
            }
            else
            {
                exception = exception.GetBaseException();
            }
            if (exception != null)
            {
                // Timeout exceptions, including derived types, get a fixed friendly message, and
                // their own message goes into the stack-trace field.
                if (typeof(TimeoutException).IsAssignableFrom(exception.GetType()))
                {
                    errorModel.ErrorMessage = "Sorry, connection timeout error occured. Please contact your system administrator.";
                    errorModel.ErrorStackTrace = Server.HtmlEncode(exception.Message);
                }
                else
                {
                    // Other errors show their message in upper case, and the stack trace is
                    // HTML-encoded for display.
                    errorModel.ErrorMessage = exception.Message.ToUpperInvariant();
                    errorModel.ErrorStackTrace = Server.HtmlEncode(exception.StackTrace);
                }
            }
            else
            {
                errorModel.ErrorMessage = "An unexpected error has occured. Please review logs for more details";
            }

            // The error view is rendered with status 500, so clients still see the request as
            // failed.
            Response.StatusCode = 500;
            return View("CommonErrorPage", errorModel);
        }

        /// <summary>
        /// Used for AJAX failures: after logging, it returns the exception's full ToString text
        /// (type, message and stack trace) as plain content with status 500.
        /// </summary>
        public ActionResult AjaxErrorHandling(Exception exception)
        {
            Log log = new Log("Ajax Error");
            log.LogException(null, exception);
            Response.StatusCode = 500;
            return Content(Convert.ToString(exception));
        }

        /// <summary>
        /// Open to unauthenticated callers, so scripts can report errors before login. The text is
        /// only logged, and the response has no body.
        /// </summary>
        [AllowAnonymous]
        [HttpPost]
        public void ScriptErrorHandling(string exception)
        {
            Log log = new Log("Ajax Error");
            log.LogError(null, exception);
        }

        /// <summary>
        /// A static helper for code outside an action, such as global handlers. The log category is
        /// chosen by the caller.
        /// </summary>
        public static void logErrors(Exception exception, string ErrorType)
        {
            Log log = new Log(ErrorType);
            log.LogError(null, exception);
        }

        public ActionResult MobileReportPicker(String instanceId, String defaultReportId, String defaultFolderId, String currentFolderId, String componentId, String displayViewType, String selectedPickerReportSource, String outPutOption = "Text")
        {

            // The picker's reports are resolved from the default report, the default and current
            // folders, and the chosen report source.
            ReportForTree[] reportList = GetReportForTree(defaultReportId, defaultFolderId, currentFolderId, selectedPickerReportSource);
            ViewBag.DefaultReportID = defaultReportId;
            ViewBag.InsatnceID = instanceId;
            ViewBag.FolderID = currentFolderId;
            ViewBag.DisplayViewType = displayViewType;
            // The output option defaults to "Text" when the request does not supply one.
            ViewBag.OutPutOption = outPutOption;
            ViewBag.ComponentID = componentId;

            return View(reportList.ToArray());
        }

        public PartialViewResult ShowAssemblies()
        {
            // The partial is addressed by its full virtual path, so it does not depend on view
            // lookup by action name.
            return PartialView("~/Areas/HtmlPage/Views/Page/_SystemInformationAppAssembliesView.cshtml");
        }
    }
}
