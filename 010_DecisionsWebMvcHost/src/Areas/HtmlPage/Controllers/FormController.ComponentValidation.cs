/*
 * Checks one form control against the posted name/value pairs when the form is submitted through a
 * given outcome, and returns its validation issues or null. The control is read as dynamic, and
 * reflection is used first to see whether it has the properties that drive validation. A
 * type-specific check (password length, number range, file sizes) runs first and returns at once
 * on failure. Then a required-value check flags the control when its value is null, an empty
 * string, a combo with no selection, or when the posted list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using TorveNor;
using TorveNor.Data.DataTypes;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.ContextData;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class FormController : Controller
    {
        /// <summary>
        /// formdata holds the posted pairs matched to the control by DataName; an empty outComePath
        /// makes the control's required outcomes apply whatever they list.
        /// </summary>
        public ValidationIssue[] GetRunTimeValidationIssuesForComponent(List<DataPair> formdata, dynamic contentControl, string outComePath)
        {
            string[] path = null;
            string dataname = string.Empty;
            // Looking the property up by reflection avoids a runtime binder error on controls that
            // lack it; without RequiredOnOutputs, path stays null and the method returns null with
            // no checks at all.
            if (((Type)contentControl.GetType()).GetProperties().FirstOrDefault(p => p.Name == "RequiredOnOutputs") != null)
                path = contentControl.RequiredOnOutputs;
            if (((Type)contentControl.GetType()).GetProperties().FirstOrDefault(p => p.Name == "DataName") != null)
                dataname = contentControl.DataName;
            // For example, with RequiredOnOutputs {"Submit"}, outcome "Cancel" skips every check
            // and returns null, while "Submit" or "" runs them, the type-specific checks included.
            if (path != null && (path.Contains(outComePath) || outComePath == ""))
            {
                bool isCombo = false;
                if (contentControl != null)
                {
                    // The switch matches the runtime type's simple name only, so any class with
                    // one of these names takes that branch whatever its namespace.
                    string controlTypeString = contentControl.GetType().Name;
                    switch (controlTypeString)
                    {
                        case "SilverPasswordBox":
                            // For example, MinimumLength 8 and a posted "abc" gives 3 < 8 and one
                            // issue; an absent or null value passes here and is left to the
                            // required check below.
                            int minLen = contentControl.MinimumLength;
                            dataname = contentControl.DataName;
                            var passwordValues = formdata.Where(s => s.Name == dataname).Select(s => s.OutputValue != null ? s.OutputValue.ToString() : null);
                            // FirstOrDefault gives null when no pair matches the data name or the
                            // value is null; the length check is then skipped. Count() is the
                            // number of characters in the value's string form.
                            if (passwordValues.FirstOrDefault() != null && minLen > passwordValues.FirstOrDefault().Count())
                            {
                                return new ValidationIssue[]
                         {
                             new ValidationIssue(contentControl, string.Format("Password length cannot be less then {0}", minLen))
                         };
                            }
                            break;
                        case "SilverNumberBox":
                            // Both bounds are inclusive: with Minimum 0 and Maximum 10, "10"
                            // passes, while "10.5" or text that double.TryParse rejects under the
                            // current culture gives an issue.
                            double max = contentControl.Maximum;
                            double min = contentControl.Minimum;
                            dataname = contentControl.DataName;
                            var strNumberboxData = formdata.Where(s => s.Name == dataname);
                            // Reuses the sequence as an array when it already is one, so Any and
                            // First below do not run the Where filter twice.
                            var arrayofstrNumberboxdata = strNumberboxData as DataPair[] ?? strNumberboxData.ToArray();
                            if (arrayofstrNumberboxdata.Any())
                            {
                                // The value is a string, or the number that the box's posted type gave.
                                var textval = arrayofstrNumberboxdata.First().OutputValue != null ? Convert.ToString(arrayofstrNumberboxdata.First().OutputValue) : null;
                                double number;
                                // Null or empty text skips the range check, so an empty number box
                                // is judged only by the required check.
                                if (!string.IsNullOrEmpty(textval) && (!double.TryParse(textval, out number) || number > max || number < min))
                                {
                                    return new ValidationIssue[]
                                    {
                                        new ValidationIssue(contentControl, string.Format("Number should between {0} and {1}", min, max))
                                    };
                                }
                            }
                            break;
                        case "SilverCombo":
                            // A combo has no type check of its own; the flag makes the required
                            // check below also read the combo's selected index.
                            isCombo = true;
                            break;
                        case "SilverFileUpload":
                            // MaxFileSize is compared in kilobytes after integer division, so with
                            // 100 a file of 103,423 bytes (100 KB) passes and one of 103,424 bytes
                            // (101 KB) fails.
                            int fileLength = contentControl.MaxFileSize;
                            dataname = contentControl.DataName;
                            var fileUploadData = formdata.FirstOrDefault(s => s.Name == dataname);
                            if (fileUploadData != null)
                            {
                                // Only the FileData and Base64 output types are size-checked;
                                // other output types skip this branch.
                                if (contentControl.OutputType == Welnotec.Components.SilverFileUpload.FileOutputType.FileData)
                                {
                                    var fileInput = fileUploadData.OutputValue as FileData;
                                    if (fileInput != null)
                                    {
                                        var filesize = fileInput.Contents.LongCount();
                                        var kb = filesize / 1024;
                                        if (kb > fileLength)
                                        {
                                            return new ValidationIssue[]
                                            {
                                                new ValidationIssue(contentControl, "File size is greater than MaxFileSize")
                                            };
                                        }
                                    }
                                }
                                else if (contentControl.OutputType == Welnotec.Components.SilverFileUpload.FileOutputType.Base64)
                                {
                                    // For Base64 output the value is taken as a byte array, so the
                                    // size counted is the array's length; any other value type
                                    // skips the check.
                                    var base64Input = fileUploadData.OutputValue as byte[];
                                    if (base64Input != null)
                                    {
                                        var filesize = base64Input.LongCount();
                                        var kb = filesize / 1024;
                                        // convert to kb. 
                                        if (kb > fileLength)
                                        {
                                            return new ValidationIssue[]
                                            {
                                                new ValidationIssue(contentControl, "File size is greater than MaxFileSize")
                                            };
                                        }
                                    }
                                }
                            }
                            break;
                        case "SilverMultiFileUpload":
                            int maxLen = contentControl.MaxFileSize;
                            dataname = contentControl.DataName;
                            var multiFileUploadData = formdata.FirstOrDefault(s => s.Name == dataname);
                            if (multiFileUploadData != null)
                            {
                                if (contentControl.MultiOutputType == Welnotec.Components.SilverMultiFileUpload.MultiFileOutputType.FileData)
                                {
                                    // Created only when needed, so null means no file was too
                                    // large; every oversized file adds its own Fatal issue naming
                                    // the file, rather than stopping at the first.
                                    List<ValidationIssue> fileSizeIssues = null;
                                    var fileInputs = multiFileUploadData.OutputValue as FileData[];
                                    if (fileInputs != null)
                                    {
                                        foreach (FileData fileInput in fileInputs)
                                        {
                                            var filesize = fileInput.Contents.LongCount();
                                            var kb = filesize / 1024;
                                            if (kb > maxLen)
                                            {
                                                if (fileSizeIssues == null) fileSizeIssues = new List<ValidationIssue>();
                                                fileSizeIssues.Add(new ValidationIssue(contentControl, string.Format("{0}, File size is greater than MaxFileSize", fileInput.FileName), null, BreakLevel.Fatal));
                                            }
                                        }
                                    }
                                    if (fileSizeIssues != null)
                                    {
                                        return fileSizeIssues.ToArray();
                                    }
                                }
                            }
                            break;
                    }
                }

                // Reached only when no type-specific check returned, so a value can fail its range
                // or size check and never be reported as missing.
                bool contentIsEmpty = false;
                // An empty list counts as a missing value, while a null list leaves the flag false
                // and yields no issue.
                if (formdata != null && formdata.Any() == false)
                    contentIsEmpty = true;
                else
                {
                    if (formdata != null)
                        foreach (DataPair dp in formdata)
                        {
                            // If no pair has the control's data name, nothing is flagged; the loop
                            // stops at the first matching pair found empty.
                            if (dp.Name == dataname)
                            {
                                if (dp.OutputValue == null || dp.OutputValue.Equals(""))
                                {
                                    contentIsEmpty = true;
                                    break;
                                }

                                if (isCombo)
                                {
                                    // The selection is read from the raw request field named
                                    // dataname plus "_SelectedIndex", so a combo with a non-empty
                                    // value still counts as empty when that field is missing or
                                    // "-1".
                                    string data = Request.Form[dataname + "_SelectedIndex"];
                                    if (String.IsNullOrEmpty(data) || data == "-1")
                                    {
                                        contentIsEmpty = true;
                                        break;
                                    }
                                }
                            }
                            
                        }
                }

                if (contentIsEmpty)
                {
                    ValidationIssue v = new ValidationIssue();
                    // dataname may still be the empty string when the control has no DataName
                    // property, giving the message "'' must be specified".
                    v.Reason = string.Format("'{0}' must be specified", dataname ?? "");
                    v.Source = contentControl; 

                    return new ValidationIssue[] { v };
                }
            }

            // Null, not an empty array, means no issues, so callers have to test for null.
            return null;
        }

    }
}
