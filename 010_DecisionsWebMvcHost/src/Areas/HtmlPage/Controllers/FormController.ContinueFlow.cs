using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using TorveNor.Design.Form;
using Decisions.Silverlight.UI.Widgets;
using TorveNor.Design.Flow.Mapping;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer;
using TorveNor.Design.Flow.Service.Execution;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using Decisions.Web.Security;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using Decisions.Web.Mvc.Host.Helpers;
using Decisions.Web.Mvc.Host.Models.PropertyGrid;
using Decisions.Silverlight.UI.Forms;
using Welnotec.Components;
using TorveNor;
using TorveNor.Utilities;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities;
using System.Web.Script.Serialization;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    public partial class FormController : Controller
    {
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult ContinueFlow(FormCollection data)
        {
            var formId = data["_formId"];
            if (string.IsNullOrWhiteSpace(formId)) throw new Exception("FormId field not found.");

            var flowId = data["_flowTrackingId"];
            var stepId = data["_flowStepTrackingId"];
            if (string.IsNullOrWhiteSpace(flowId) || string.IsNullOrWhiteSpace(stepId))
                throw new Exception("Flow tracking information missing.");

            var outcomePath = data["_outcomePath"];
            if (string.IsNullOrWhiteSpace(outcomePath)) throw new Exception("No outcome path selected.");

            // Grab form configuration, which has field type and converter info
            var configClient = new ConfigurationStorageServiceClient();
            var formConfig = configClient.GetByID(UserContextHolder.GetCurrentUserContext(), formId);
            if (formConfig == null) throw new Exception(string.Format("Form '{0}' not found.", formId));

            // Create context data with the posted form values
            var contextData = new List<DataPair>();
            var postedContextData = new List<DataPair>();

            // Grab existing context from the flow session to add the new values to
            var formService = new FormServiceClient();
            var existingContext = formService.GetFormData(UserContextHolder.GetCurrentUserContext(), flowId, stepId);

            // If the back button was pressed, don't retrieve the posted form values
            // because since the client-side validation is being skipped, they might not be valid
            if (GO_BACK_PATH != outcomePath)
            {
                // Get data description of target outcome's input
                DataDescription[] formInput;
                var outcome = (formConfig.OutcomeData ?? new OutcomeScenarioData[0])
                    .FirstOrDefault(o => o.OutcomePath == outcomePath);
                if (outcome == null) throw new Exception(string.Format("Outcome path '{0}' not found.", outcomePath));
                formInput = (outcome.OutputData ?? new DataDescription[0]).Where(d => d != null).ToArray();

                // Get converter and execute, then add context value
                foreach (var data_desc in formInput)
                {
                    // Get converter by name, if it exists
                    var converter_name = data[string.Format("_{0}_converter", data_desc.Name)];
                    IFormValueConverter converter = null;
                    if (!string.IsNullOrWhiteSpace(converter_name))
                    {
                        var converter_type = TypeUtilities.FindTypeByFullName(converter_name, true);
                        if (converter_type == null)
                            throw new Exception(string.Format("Type converter '{1}' for '{0}' not found.", data_desc.Name, converter_name));

                        if (typeof(IFormValueConverter).IsAssignableFrom(converter_type)
                            && !converter_type.IsAbstract && !converter_type.IsInterface)
                        {
                            converter = Activator.CreateInstance(converter_type) as IFormValueConverter;
                        }
                    }

                    // Grab dynamic editing context id field
                    var dynamicEditingContextId = data[string.Format("_{0}_DynamicEditingContext", data_desc.Name)];
                    object dynamicEditingContext = null;
                    if (!string.IsNullOrWhiteSpace(dynamicEditingContextId))
                    {
                        dynamicEditingContext = DynamicObjectContextProvider.GetRegisteredObject(dynamicEditingContextId);
                    }

                    // Get value, convert if needed
                    object val = data[data_desc.Name];
                    
                    // If value is null and there is no converter or dynamic editing context, then don't even bother setting context value
                    if (val == null && converter == null && dynamicEditingContext == null) continue;

                    if (dynamicEditingContext != null)
                    {
                        val = dynamicEditingContext;
                    }
                    else if (converter != null)
                    {
                        val = converter.Convert((string)val, data_desc.Type);
                    }
                    else
                    {
                        // Get original type
                        // Will already be part of the form configuration, if present
                        // so we don't have to do anything
                        var typeName = data[string.Format("_{0}_type", data_desc.Name)];

                        if (!string.IsNullOrWhiteSpace(typeName))
                        {
                            var val_type = TypeUtilities.FindTypeByFullName(typeName, true);
                            if (val_type == null)
                            {
                                throw new Exception(string.Format("Type '{1}' for '{0}' not found.", data_desc.Name, typeName));
                            }

                            // Arrays will have a value of null because of a MVC bug
                            // so the array value will be a stringified JSON array of the actual array contents
                            // so we need to deserialize it instead of stock type conversion
                            // (user-defined enumerations are also type string[], so need to check for that here)
                            if (val_type == typeof(string[]))
                            {
                                val = new JavaScriptSerializer().Deserialize(val as string, val_type);
                            }
                            else
                            {
                                val = (val as string) == string.Empty && val_type.IsValueType ? null : System.Convert.ChangeType(val, val_type);
                            }
                        }
                    }

                    // Add context to posted data collection
                    contextData.Add(new DataPair(data_desc.Name, val));
                }
            }

            // Perform validation of input
            List<FormCustomRule> validationRules = new List<FormCustomRule>();
            dynamic list = (Helpers.Helpers.RulesData["CUSTOMRULES"] == null ? new FormCustomRule[0] : Helpers.Helpers.RulesData["CUSTOMRULES"].ToArray());

            validationRules = ((FormCustomRule[])list ?? new FormCustomRule[0])
                    .Where(rule => rule.RuleType == "Mandatory" && rule.ApplyToControls.Any()).ToList();
            List<TorveNor.ValidationIssue> results = new List<ValidationIssue>();

            // Bug 58746 - Invalid form submission to a Decisions form instantiated by external .NET code
            // generates a SystemArgumentOutOfRangeException which was messy eventually making your browser
            // fall over. Proper handling of validation and exception handling added to processForm.
            //
            // Custom rules including this one will be used in the subsequent call to processForm, which will also
            // provide feedback to the consuming code.
            if (validationRules != null)
                results = RunFormValidation(formId, validationRules.ToArray(), contextData.ToArray()).ToList();


            // Get top component
            var topComponent = (SilverFormComponentBase)Helpers.Helpers.RulesData["Root"];

            // Populate a list of all form components
            var allcomponents = topComponent.GetChildrenAndSelf<SilverFormComponentBase>();

            // Extract names
            var allnames = new Dictionary<string, object>();
            foreach (var item in allcomponents)
            {
                if (item.ComponentName != null)
                {
                    if (!allnames.ContainsKey(item.ComponentName))
                        allnames.Add(item.ComponentName, item);
                }
            }

            // build a new dictionary that only contains the controls that we need
            var allnamesFiltered = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> entry in allnames)
            {
                if ((entry.Value is DataContentBase<object, object>) ||
                (entry.Value is ContentBase<object>))
                {
                    allnamesFiltered.Add(entry.Key, entry.Value);
                }
            }

            results.AddRange(CustomValidations(contextData, allnamesFiltered, outcomePath).ToList());

            // Look to see if we need to add to the results list
            FormServiceClient processFormService = new FormServiceClient();

            HashSet<ValidationIssue> controlIssues = new HashSet<ValidationIssue>();
            if (results.Count > 0)
            {
                foreach (ValidationIssue issue in results)
                {
                    FormCustomRule customRule = issue.Source as FormCustomRule;
                    bool asscociatedToControl = false;
                    if (customRule != null)
                    {
                        foreach (string apply in customRule.ApplyToControls ?? new string[0])
                        {
                            if (allnames.ContainsKey(apply))
                            {
                                controlIssues.Add(
                                    new ValidationIssue()
                                    {
                                        Source = allnames[apply],
                                        Reason = issue.Reason,
                                        Details = issue.Details,
                                        Level = issue.Level,
                                        ReferenceProperty = issue.ReferenceProperty
                                    }
                                );
                                asscociatedToControl = true;
                            }
                        }
                    }

                    if (!asscociatedToControl)
                    {
                        if (issue.Source != null)
                        {

                            if (issue.Source.GetType() == typeof(FormCustomRule))
                            {
                                issue.Source = null;
                            }
                        }

                        controlIssues.Add(issue);
                    }
                }
            }

            if (controlIssues != null)
            {
                if (controlIssues.ToArray().Length > 0)
                {
                    Dictionary<string, List<string>> reasonsByComponent = new System.Collections.Generic.Dictionary<string, List<string>>();

                    foreach (ValidationIssue issue in controlIssues)
                    {
                        if (issue.Source is ContentBase<object>)
                        {
                            ContentBase<object> component = (ContentBase<object>)issue.Source;
                            string componentName = component.ComponentName.Replace(" ", "");
                            List<string> reasons = new List<string>();
                            if (reasonsByComponent.ContainsKey(componentName))
                            {
                                reasons = reasonsByComponent[componentName];
                                reasons.Add(issue.Reason);
                                reasonsByComponent[componentName] = reasons;
                            }
                            else
                            {
                                reasons.Add(issue.Reason);
                                reasonsByComponent.Add(componentName, reasons);
                            }
                        }
                    }

                    if (reasonsByComponent.Count > 0)
                    {
                        var serializer = new JavaScriptSerializer();
                        var serialzedObject = serializer.Serialize(reasonsByComponent);
                        var serializedOutcome = serializer.Serialize(outcomePath);

                        return JavaScript("handleError(" + serialzedObject + "," + serializedOutcome + ")");
                    }
                    else
                    {
                        var flow_instruction = processFormService.ProcessForm(
                            UserContextHolder.GetCurrentUserContext(),
                            flowId,
                            stepId,
                            outcomePath,
                            contextData.ToArray()
                        );
                        return DisplayFlowInstruction(flow_instruction);
                    }
                }
            }
            var flow_instruction_2 = processFormService.ProcessForm(
                        UserContextHolder.GetCurrentUserContext(),
                        flowId,
                        stepId,
                        outcomePath,
                        contextData.ToArray()
            );
            return DisplayFlowInstruction(flow_instruction_2);
        }

        /// <summary>
        /// Action to allow the UI to set a value in a PropertyGridEditor's context object
        /// </summary>
        /// <param name="dynamicEditingContextID"> GUID of the PropertyGridEditor's context object </param>
        /// <param name="path"> Path to the value to set </param>
        /// <param name="value"> Value to insert at the path </param>
        public void SetDynamicContextValue(string dynamicEditingContextID, string path, string value)
        {
            if (!string.IsNullOrWhiteSpace(dynamicEditingContextID))
            {
                DynamicObjectContextProvider.SetDynamicContextValue(dynamicEditingContextID, path, value);
            }
        }

        ActionResult DisplayFlowInstruction(FlowExecutionStateInstruction instruction)
        {
            FormSurfaceModel vm = new FormSurfaceModel();
            vm.FlowTrackingId = instruction.FlowTrackingId;
            vm.FlowStepTrackingId = instruction is BaseFormInSessionInstruction ? ((BaseFormInSessionInstruction)instruction).StepTrackingId : string.Empty;
            vm.Instruction = instruction;
            ViewBag.IsMobileRequest = isMobileRequest;
            return PartialView("~/Areas/HtmlPage/Views/Form/FormSurfaceView.cshtml", vm);
        }

        public ActionResult UploadFile(string actionUniqueId)
        {
            // if there's nothing to upload... throw an exception.
            if (Request["qqfile"] == null || Request.InputStream == null) throw new Exception("No file to upload");

            byte[] data = new byte[Request.InputStream.Length];

            if (Request.InputStream.CanSeek) Request.InputStream.Position = 0;
            int offset = 0, read;
            while (offset < data.Length && (read = Request.InputStream.Read(data, offset, data.Length - offset)) > 0) offset += read;

            string Base64String = Convert.ToBase64String(data, 0, data.Length);

            List<string> results = new List<string> { Request["qqfile"], Base64String, Convert.ToString(data.Length) };

            return new JsonResult()
            {
                Data = results,
                MaxJsonLength = int.MaxValue,
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }
    }
}
