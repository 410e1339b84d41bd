using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using TorveNor;
using TorveNor.ServiceLayer;
using Decisions.Web.Mvc.Host.Models.PropertyGrid;
using Decisions.Web.Security;
using System.IO.Compression;
using TorveNor.ServiceLayer.Services.Excel;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class FormController: Controller
    {
        #region [CSV Editor] USE THIS REGION FOR ALL OF YOUR FUNCTIONS RELATED TO THE CSVEDITOR CONTROL INCLUDING PREREQUISITE FUNCTIONS LIKE SAVE, MERGE, SPLIT ETC
        /// <summary>
        /// Get the File content from the selected file and convert the result into 2D dictionary object
        /// </summary>
        /// <param name="type">Type of the file selected by the user</param>
        /// <param name="binaryData">Binary data from the file</param>
        /// <param name="fileLength">Length of the file</param>
        /// <param name="showHeaders">true if user selects the highlight headers checkbox</param>
        /// <param name="contextId">Unique id created on the server</param>
        /// <returns>Csv file content with header and content in 2d Dictionary object</returns>
        public List<Object> getCSVGridDataForSelectedFile(string type, byte[] binaryData, int fileLength, string showHeaders, string contextId)
        {
            #region Convert input data to string based on the fileType
            string csvFileContent = string.Empty;
            // CSV bytes are decoded as UTF-8. Only "xls" and "xlsx" go through the Excel service;
            // any other type leaves the content empty, so only the fixed columns are produced.
            if(string.Compare(type, ExcelFileType.Csv.ToString(), true) == 0)
            {
                csvFileContent = Encoding.UTF8.GetString(binaryData, 0, fileLength);
            }
            else
            {
                ExcelServiceClient excelService = new ExcelServiceClient();
                if (string.Compare(type, "xls", true) == 0)
                {
                    csvFileContent = excelService.ExcelToCsv(UserContextHolder.GetCurrentUserContext(), binaryData, ExcelFileType.Xls);
                }
                else if (string.Compare(type, "xlsx", true) == 0)
                {
                    csvFileContent = excelService.ExcelToCsv(UserContextHolder.GetCurrentUserContext(), binaryData, ExcelFileType.Xlsx);
                }
            }
            #endregion

            #region Convert the string to Column and row based dictionary
            string rowDelimiter = System.Environment.NewLine;
            string columnDelimiter = ",";

            List<Dictionary<string, string>> RowEntries = new List<Dictionary<string, string>>();
            List<object> TableColumns = new List<object>();
            List<string> TableColumnNames = new List<string>();
            // Blank lines are dropped, so they never become rows. Rows are split on
            // Environment.NewLine and also on "\r\n", "\n" or "\r" line endings.
            string[] rowWiseFileData = csvFileContent.Split(new string[] { rowDelimiter, "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
           
            #region Add additional Column
            //Add first additional column
            TableColumnNames.Add("FirstColumn");
            TableColumns.Add(new
            {
                name = "FirstColumn",
                resizable = true,
                fieldtype = "text",
                REQ = false,
                UQ = false,
                visible = true
            });
            //Add second additional Column
            TableColumnNames.Add("SecondColumn");
            TableColumns.Add(new
            {
                name = "SecondColumn",
                resizable = true,
                fieldtype = "text",
                REQ = false,
                UQ = false,
                visible = true
            });
            #endregion
           //Loop the row wise file data
            for (int rowCal = 0; rowCal < rowWiseFileData.Length; rowCal++)
            {
                Dictionary<string, string> rowCellItems = new Dictionary<string, string>();
                // Empty entries are kept, so ",," still yields three cells and the cells keep
                // their column positions. A comma inside double quotes belongs to its cell, whose
                // outer quotes are taken off and doubled quotes read as one.
                string[] columnWiseFileData = Regex.Split(rowWiseFileData[rowCal], columnDelimiter + "(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)")
                    .Select(cell => cell.Length > 1 && cell.StartsWith("\"") && cell.EndsWith("\"") ? cell.Substring(1, cell.Length - 2).Replace("\"\"", "\"") : cell).ToArray();

                List<string> tempColumnNames = new List<string>();
                //Loop the column wise file data
                for (int columnCount = 0; columnCount < columnWiseFileData.Length; columnCount++)
                {
                    //Take the headers only based on the first row and highlight header check box
                    if (string.Compare(showHeaders, "True", true) != 0 && rowCal == 0)
                    {           
                        //Headers not clicked
                        TableColumnNames.Add(columnCount.ToString());
                       
                        // Without headers, each data column is named by its 0-based index and
                        // hidden. The first row then counts as data.
                        TableColumns.Add(new
                        {
                            name = columnCount.ToString(),
                            resizable = true,
                            REQ = false,
                            visible = false
                        });

                        //Add values
                        rowCellItems[TableColumnNames[columnCount + 2]] = columnWiseFileData[columnCount];
                    }
                    else if (string.Compare(showHeaders, "True", true) == 0 && rowCal == 0)
                    {
                        //Headers  clicked
                        if (TableColumnNames.Contains(columnWiseFileData[columnCount]))
                        {
                            //Check any content with same name already added if true then add 
                            string newHeaderName = string.Empty;
                            // A duplicate header gets a trailing space. A further space is added
                            // for each existing name, in list order, that equals the candidate so
                            // far, so that repeated headers get different names.
                            newHeaderName = columnWiseFileData[columnCount] + " ";
                            foreach (string header in TableColumnNames)
                            {
                                if (string.Equals(header, newHeaderName))
                                {
                                    newHeaderName = newHeaderName + " ";
                                }

                            }
                            TableColumnNames.Add(newHeaderName);
                            TableColumns.Add(new
                            {
                                name = newHeaderName,
                                resizable = true,
                                fieldtype = "text",
                                REQ = false,
                                UQ = false
                            });
                        }
                        else
                        {
                            TableColumnNames.Add(columnWiseFileData[columnCount]);
                            TableColumns.Add(new
                            {
                                name = columnWiseFileData[columnCount],
                                resizable = true,
                                fieldtype = "text",
                                REQ = false,
                                UQ = false
                            });
                        }
                    }
                    else
                    {
                        //Check any content with same name already added if true then add to the next properties 
                        
                        if (rowCellItems.Keys.Contains(TableColumnNames[columnCount + 2]))
                        {
                            string newContentName = string.Empty;
                            // The alternative key is built from the cell value already stored
                            // under that column name plus a trailing space, with more spaces added
                            // on each match found.
                            newContentName = rowCellItems[TableColumnNames[columnCount + 2]] + " ";
                            foreach (string contentName in rowCellItems.Keys)
                            {
                                if (string.Equals(contentName,newContentName))
                                {
                                    newContentName = newContentName + " ";
                                }
                                
                            }
                            rowCellItems[newContentName] = columnWiseFileData[columnCount];
                        }
                        else
                        {
                            rowCellItems[TableColumnNames[columnCount + 2]] = columnWiseFileData[columnCount];
                        }
                    }                  
                }
                // When headers are shown, the first row fills only the column lists and adds no
                // cells, so this check leaves it out of RowEntries.
                if(rowCellItems.Count > 0)
                {
                    RowEntries.Add(rowCellItems);
                }
            }

            //Add extra column
            TableColumnNames.Add("");
            TableColumns.Add(new
            {
                name = "ExtraColumn",
                resizable = false,
                fieldtype = "text",
                REQ = false,
                UQ = false
            });
            #endregion

            #region Extract column fields and its content and assign to mvc object
            // The client reads these by position: column names first, then column definitions,
            // then rows.
            List<Object> gridObjects = new List<object>();
            gridObjects.Add(TableColumnNames.ToArray());
            gridObjects.Add(TableColumns.ToArray());
            gridObjects.Add(RowEntries.ToArray());
            #endregion

            //UnRegister any existing context; and register the given object by some unique id
            DynamicObjectContextProvider.UnRegisterDynamicObjectContext(contextId.Replace("DynamicContextID_", ""));
            DynamicObjectContextProvider.RegisterDynamicObjectContext(RowEntries, contextId.Replace("DynamicContextID_", ""));
            return gridObjects;
        }
        /// <summary>
        /// To delete,move up,move down and insert before and insert after row
        /// </summary>
        /// <param name="action">corresponds to operation(inserting move etc)</param>
        /// <param name="selectedRowId">Target row</param>
        /// <param name="SelectedColId">Target column id</param>
        /// <param name="contextId">Context id </param>
        /// <returns>updated JSON object</returns>
        public ActionResult PerformCSVOperation(string action, string selectedRowId, string SelectedColId, string contextId, string newCellValue)
        {
            // The lookup uses contextId exactly as passed. Registration stores the id with
            // "DynamicContextID_" removed, so callers must send the stripped form.
            object gridData = DynamicObjectContextProvider.GetRegisteredObject(contextId);
            if (gridData != null)
            {
                List<Dictionary<string, string>> csvGridData = gridData as List<Dictionary<string, string>>;
               
                if (csvGridData != null)
                {
                    // The client sends a 1-based row number, so it is shifted here to a 0-based
                    // list index. The column id is used as given, as a 0-based position in the
                    // row's key order.
                    int selectedRowID = Convert.ToInt32(selectedRowId) - 1;
                    int selectedColumnID = Convert.ToInt32(SelectedColId);
                   
                    switch (action)
                    {
                        #region Row operations
                        case "delete":
                            {
                                // The bounds check uses the same 1-based to 0-based shift, so a
                                // row number past the end leaves the list unchanged.
                                if (csvGridData.Count > Convert.ToInt32(selectedRowId) - 1)
                                {
                                    csvGridData.RemoveAt(Convert.ToInt32(selectedRowId) - 1);
                                }
                                break;
                            }
                        case "moveUp":
                            {
                                // Inserting a copy of the selected row one place above pushes the
                                // original down to selectedRowID + 1, which is why that index is
                                // removed next. Example: rows A,B,C with B selected (index 1)
                                // become B,A,B,C after the insert and B,A,C after the removal.
                                csvGridData.Insert(selectedRowID - 1, csvGridData.ElementAt(selectedRowID));
                                csvGridData.RemoveAt(selectedRowID + 1);
                                break;
                            }
                        case "moveDown":
                            {
                                // The row below is copied into the selected position, which pushes
                                // the original lower row to selectedRowID + 2, and that copy is
                                // removed. Example: A,B,C with B selected (index 1) become
                                // A,C,B,C, then A,C,B.
                                csvGridData.Insert(selectedRowID, csvGridData.ElementAt(selectedRowID + 1));
                                csvGridData.RemoveAt(selectedRowID + 2);
                              break;
                            }
                        case "insertBefore":
                            {
                                Dictionary<string, string> gridItem = new Dictionary<string, string>();
                                // A new row takes its keys from the first row and gets empty
                                // values, so it lines up with the existing columns. This needs at
                                // least one row in the list.
                                foreach (string key in csvGridData.ElementAt(0).Keys)
                                {
                                    gridItem.Add(key, string.Empty);
                                }
                                csvGridData.Insert(selectedRowID, gridItem);
                                break;
                            }
                        case "insertAfter":
                            {
                                Dictionary<string, string> gridItem = new Dictionary<string, string>();
                                foreach (string key in csvGridData.ElementAt(0).Keys)
                                {
                                    gridItem.Add(key, string.Empty);
                                }

                                csvGridData.Insert(selectedRowID + 1, gridItem);
                                break;
                            }
                        #endregion

                        #region Cell operations
                        case "Merge":
                            {
                                //Get row
                                Dictionary<string, string> row = csvGridData.ElementAt(selectedRowID);
                                //Get row keys
                                List<string> columnKeys = new List<string>(row.Keys);
                                //Take the value of the selected column
                                string cellKey = row[columnKeys[selectedColumnID]];

                                //Append the selected column's value to the previous column with a comma and empty the selected column
                                row[columnKeys[(selectedColumnID - 1)]] = row[columnKeys[selectedColumnID - 1]] + "," + cellKey;
                                // Merge joins the selected cell onto the cell to its left with a
                                // comma and clears the selected cell. Example: "a" | "b" with
                                // column 1 selected becomes "a,b" | "".
                                row[columnKeys[selectedColumnID]] = string.Empty;
                                break;
                            }
                        case "UpdateCellValue":
                            {
                                //Get row
                                Dictionary<string, string> row = csvGridData.ElementAt(selectedRowID);
                                //Get row keys
                                List<string> columnKeys = new List<string>(row.Keys);

                                row[columnKeys[selectedColumnID]] = newCellValue;

                                break;
                            }
                        case "Split":
                            {
                                //Get row
                                Dictionary<string, string> row = csvGridData.ElementAt(selectedRowID);
                                //Get row keys
                                List<string> columnKeys = new List<string>(row.Keys);
                                //Separate the selected column

                                string[] cellValues = row[columnKeys[selectedColumnID]].Split(',');
                                string cellKey = string.Empty;

                                if (cellValues.Length > 1)
                                {
                                    //Separate column value into individual and next append it to next column if there is no value
                                    for (int splitCount = 1; splitCount < cellValues.Length; splitCount++)
                                    {
                                        if (string.IsNullOrEmpty(cellKey))
                                        {
                                            cellKey = cellValues[splitCount];
                                        }
                                        else
                                        {
                                            cellKey = cellKey + "," + cellValues[splitCount];
                                        }
                                    }

                                }
                                //Assign to the column no need to rearrange the column an send as a new data
                                row[columnKeys[selectedColumnID]] = cellValues[0];
                                // Split keeps the text before the first comma and writes the rest,
                                // with its commas rejoined, into the next column, replacing
                                // whatever was there. Example: "a,b,c" becomes "a" and "b,c".
                                row[columnKeys[selectedColumnID + 1]] = cellKey;
                                break;
                            }
                            #endregion
                    }

                    
                }
                //Convert the 2D dictionary object to JSON array and send back for the client for update
                return Json(csvGridData.ToArray());
            }

            // A null result means no grid is registered under this context id.
            return null;
        }
        /// <summary>
        /// To download the csv grid edit content as an Excel file after editing
        /// </summary>
        /// <param name="gridDataId">UniqueId of the context</param>
        /// <param name="fileNameId">Unique context Id saves the filename selected</param>
        /// <param name="fileTypeId">Unique context Id saves the file content type</param>
        public void SaveCSVGridData(string gridDataId, string fileNameId, string fileTypeId)
        {
            object gridData = DynamicObjectContextProvider.GetRegisteredObject(gridDataId);

            object fileNameObject = DynamicObjectContextProvider.GetRegisteredObject(fileNameId);
            // The name is cut at the first dot. Example: "report.v2.csv" gives "report".
            fileNameObject = ((string)fileNameObject).Split('.')[0];

            object fileType = DynamicObjectContextProvider.GetRegisteredObject(fileTypeId);
            if (gridData != null)
            {
                List<Dictionary<string, string>> csvGridData = gridData as List<Dictionary<string, string>>;
                if (csvGridData != null)
                {
                    //To store the file content
                    string fileContent = string.Empty;

                    #region Return the gridRowsAsCSString 
                    //Only if there is more than 0 rows write to the file
                    if (csvGridData.Count > 0)
                    {
                        // The download is an HTML table served with an .xls name and an Excel
                        // content type. The table tags are written only when there is at least one
                        // row.
                        fileContent = "<div><table>";
                    }
                    //Loop each row from first until the end
                    for (int rowStartCount = 0; rowStartCount < csvGridData.Count; rowStartCount++)
                    {
                        bool isRowHasData = false;

                        foreach(string key in csvGridData.ElementAt(rowStartCount).Keys)
                        {
                            // A row is written only if at least one of its cells is non-empty, so
                            // rows that are entirely blank are left out of the download.
                            if(!string.IsNullOrEmpty(csvGridData.ElementAt(rowStartCount)[key]))
                            {
                                isRowHasData = true;
                            }
                        }

                        if (isRowHasData)
                        {
                            fileContent = fileContent + "<tr>";
                            //Record the row delimiter
                            //Loop each column from first until the last
                            foreach (string key in csvGridData.ElementAt(rowStartCount).Keys)
                            {
                                //Record content of each column with column delimiter
                                fileContent = fileContent + "<td style=\"border:1px black solid\">" + HttpUtility.HtmlEncode(csvGridData.ElementAt(rowStartCount)[key]) + "</td>";
                            }
                            fileContent = fileContent + "</tr>";
                        }
                    }
                    if (csvGridData.Count > 0)
                    {
                        fileContent = fileContent + "</table></div>";
                    }
                    #endregion

                    //Write the csvGridData string to the response to save in the client
                    Response.ClearContent();
                    if (fileNameObject != null)
                    {
                        Response.AddHeader("content-disposition", "attachment; filename=" + fileNameObject + ".xls");
                    }
                    else
                    {
                        Response.AddHeader("content-disposition", "attachment; filename=DecisionsCSVEditorFile.xls");
                    }
                    Response.ContentType = "application/excel";
                    Response.Write(fileContent);
                    Response.Flush();
                    // The request ends here once the content has been flushed (without Response.End's
                    // thread abort, which takes Mono's fastcgi host down).
                    HttpContext.ApplicationInstance.CompleteRequest();

                }
            }
        }

        

        #endregion
    }
}
