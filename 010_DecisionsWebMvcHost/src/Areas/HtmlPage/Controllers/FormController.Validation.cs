namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
    using TorveNor;
    using TorveNor.Design.ConfigurationStorage;
    using TorveNor.Design.Flow;
    using TorveNor.Design.Flow.Mapping;
    using TorveNor.Design.Form;
    using TorveNor.ServiceLayer;
    using TorveNor.ServiceLayer.Services.ConfigurationStorage;
    using TorveNor.ServiceLayer.Services.ContextData;
    using TorveNor.ServiceLayer.Services.Folder;
    using TorveNor.Utilities.OMEntryManager;
    using Decisions.Silverlight.UI.Forms;
    using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
    using Decisions.Web.Mvc.Host.Helpers;
    using Decisions.Web.Mvc.Host.Models.PropertyGrid;
    using Decisions.Web.Security;
    using System;
    using Welnotec.Components;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization.Json;
    using System.Text;
    using System.Web.Mvc;
    using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models.TreeSerializer;
    using Newtonsoft.Json;
    using TorveNor.Utilities;
    using Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities;
    using System.Web.Script.Serialization;
    using Decisions.Web.Mvc.Host.Models;
    using Helpers = Decisions.Web.Mvc.Host.Helpers;

    public partial class FormController : Controller
    {
        public JsonResult RunFormValidations(string formId, FormCollection formdata)
        {
            ConfigurationStorageServiceClient formSrv = new ConfigurationStorageServiceClient();
            ElementRegistration formRegistration = formSrv.GetByID(UserContextHolder.GetCurrentUserContext(), formId);

            SilverlightPageViewModel formModel = new SilverlightPageViewModel();
            //get the root of the page, so we can build up the correct UI
            if (formId != null)
            {
                byte[] data = new ConfigurationStorageServiceClient().GetConfigurationData(UserContextHolder.GetCurrentUserContext(), formId);
                ObjectGraphSerializer.Deserialize(data, formModel);
            }

            // run validations for elements with custom rules
            List<DataPair> form_data = new List<DataPair>();

            string outcomePath = formdata["_outcomePath"];

            if (outcomePath != GO_BACK_PATH)
            {
                OutcomeScenarioData scenario = (formRegistration.OutcomeData ?? new OutcomeScenarioData[0]).FirstOrDefault(s => s.OutcomePath == outcomePath);
                if (scenario == null) throw new Exception(String.Format("Outcome path '{0}' not found.", outcomePath));

                // Form data comes into this method via the parameter "formdata" with all strings as the values
                // I need to take the data from "formdata" and put it into "form_data" with the proper data types
                // I have to look at the formRegistration.OutcomeData to find the inputs and their data types

                DataDescription[] outputData = (scenario.OutputData ?? new DataDescription[0]).Where(d => d != null).ToArray();

                foreach (DataDescription outputDataDescription in outputData)
                {
                    //allow developer to specify a custom converter
                    string converterName = formdata[String.Format("_{0}_converter", outputDataDescription.Name)];
                    IFormValueConverter converter = null;
                    if (!String.IsNullOrWhiteSpace(converterName))
                    {
                        Type converterType = TypeUtilities.FindTypeByFullName(converterName, true);
                        if (converterType == null) throw new Exception(String.Format("Type converter '{1}' for '{0}' not found.", outputDataDescription.Name, converterName));
                        if (typeof(IFormValueConverter).IsAssignableFrom(converterType))
                        {
                            converter = Activator.CreateInstance(converterType) as IFormValueConverter;
                        }
                    }

                    // grab metadata from form (if it exists)
                    string dynamicEditingContextId = formdata[String.Format("_{0}_DynamicEditingContext", outputDataDescription.Name)];

                    // create dynamic editing context from id
                    object dynamicEditingContext = null;
                    if (!String.IsNullOrWhiteSpace(dynamicEditingContextId))
                    {
                        dynamicEditingContext = DynamicObjectContextProvider.GetRegisteredObject(dynamicEditingContextId);
                    }

                    // grab form value
                    object formValue = formdata[outputDataDescription.Name];

                    if (formValue == null && converter == null && dynamicEditingContext == null) continue;

                    // convert to appropriate format
                    if (dynamicEditingContext != null) // if we're in a dynamic property grid, use that object rather than the string value
                    {
                        formValue = dynamicEditingContext;
                    }
                    else if (converter != null)    // if there's a converter, use it
                    {
                        formValue = converter.Convert((string)formValue, outputDataDescription.Type);
                    }
                    else // otherwise, see if there's a type and attempt to convert to that
                    {
                        string formValueType = formdata[String.Format("_{0}_type", outputDataDescription.Name)];
                        if (!String.IsNullOrWhiteSpace(formValueType))
                        {
                            Type valueType = TypeUtilities.FindTypeByFullName(formValueType, true);
                            if (valueType == null) throw new Exception(String.Format("Type '{1}' for '{0}' not found.", outputDataDescription.Name, formValueType));

                            if (valueType == typeof(string[]))
                            {
                                formValue = new JavaScriptSerializer().Deserialize(formValue as string, valueType);
                            }
                            else
                            {
                                formValue = (formValue as string) == string.Empty && valueType.IsValueType ? null : Convert.ChangeType(formValue, valueType);
                            }
                        }
                    }

                    form_data.Add(new DataPair(outputDataDescription.Name, formValue));
                }
            }

            List<FormCustomRule> rules = new List<FormCustomRule>();
            if (formModel != null)
            {
                if (formModel.CustomRules != null)
                {
                    rules.AddRange(formModel.CustomRules);
                }
            }
            TorveNor.ValidationIssue[] issues = RunFormValidation(formId, rules.ToArray(), form_data.ToArray());

            if (issues != null)
            {
                return new DecisionsJsonResult { Data = issues, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            }

            return null;
        }

        public ValidationIssue[] RunFormValidation(string formId, FormCustomRule[] customrules, DataPair[] formData)
        {
            List<ValidationIssue> issues = new List<ValidationIssue>();

            //get the saved rules if not provided
            if (customrules == null)
            {
                if (Helpers.Helpers.RulesData["CUSTOMRULES"] != null)
                {
                    customrules = Helpers.Helpers.RulesData["CUSTOMRULES"].ToArray();
                }
            }

            Dictionary<string, object> d_formdata = new Dictionary<string, object>();
            if (formData != null)
            {
                foreach (DataPair pair in formData)
                {
                    d_formdata[pair.Name] = pair.OutputValue;
                }
            }

            if (formData != null && formData.Length >= 1 && customrules != null)
            {
                FormServiceClient client = new FormServiceClient();

                FormCustomRule[] rules = customrules ?? new FormCustomRule[0];
                foreach (FormCustomRule rule in rules)
                {
                    if (String.IsNullOrWhiteSpace(rule.RuleId)) continue;
                    DataPair[] input = MapRuleInputs(d_formdata, rule.Inputs ?? new FormCustomRuleInput[0]);
                    try
                    {
                        bool valid = client.RunRuleOrFlow(UserContextHolder.GetCurrentUserContext(), null, rule.RuleId, input);

                        if (!valid)
                        {
                            issues.Add(new ValidationIssue
                            {
                                Source = rule,
                                Level = rule.BreakLevel == BreakLevel.HardBreak ? BreakLevel.HardBreak : BreakLevel.SoftBreak,
                                Reason = String.IsNullOrWhiteSpace(rule.ValidationBreakText) ? "No validation break text specified." : rule.ValidationBreakText
                            });
                        }
                    }
                    catch (Exception e)
                    {
                        if (rule.RuleExceptionBehavior != CustomRuleNonHandledBehavior.Ignore)
                        {
                            string message = rule.RuleExceptionMessage ?? String.Empty;

                            if (rule.AppendRuleException || String.IsNullOrWhiteSpace(message))
                            {
                                if (message.Length > 0 && message.Last() != ' ') message += ' ';
                                message += e.Message;
                            }

                            issues.Add(new ValidationIssue
                            {
                                Source = rule,
                                Level = rule.RuleExceptionBehavior == CustomRuleNonHandledBehavior.HardBreak ? BreakLevel.HardBreak : BreakLevel.SoftBreak,
                                Reason = message
                            });
                        }
                    }
                }
            }

            return issues.ToArray();
        }

        private DataPair[] MapRuleInputs(Dictionary<string, object> formData, FormCustomRuleInput[] ruleInputs)
        {
            List<DataPair> inputForRule = new List<DataPair>();

            foreach (FormCustomRuleInput input in ruleInputs)
            {
                DataPair pair = null;
                if (input.InputType == FormCustomRuleInputType.FormElement)
                {
                    if (!String.IsNullOrWhiteSpace(input.FormDataName) && formData.ContainsKey(input.FormDataName))
                    {
                        if (formData[input.FormDataName] == null)
                        {
                            pair = new DataPair { Name = input.IName, OutputValue = "" };
                        }
                        else
                        {
                            pair = new DataPair { Name = input.IName, OutputValue = formData[input.FormDataName] };
                        }
                    }
                }
                else if (input.InputType == FormCustomRuleInputType.ChoiceMacro)
                {
                    if (!String.IsNullOrWhiteSpace(input.FormInputName) && formData != null && formData.ContainsKey(input.FormInputName))
                    {
                        pair = new DataPair { Name = input.IName, OutputValue = formData[input.FormInputName] };
                    }
                }
                inputForRule.Add(pair);
            }

            return inputForRule.ToArray();
        }

#if FORM_COMPONENT_REGISTRY
        // Left out of the build: nothing calls it, and it can't compile against 004 (it yields a
        // FormCustomRule as a SilverFormComponentBase, and reads ViewModelBase, FolderName and
        // GetComponentToSilverLightModelMapping, which exist nowhere).
        public IEnumerable<SilverFormComponentBase> GetComponents(SilverlightPageViewModel model)
        {
            Dictionary<string, SilverlightPageViewModel> registry = new Dictionary<string, SilverlightPageViewModel>();
            ConfigurationDirectory directory = new ConfigurationDirectory("Q-Reg:/DecisionsUserPages");
            SysSubDirectory subDirectory = directory.GetSubFolder(model.FolderName);

            GetComponentToSilverLightModelMapping(subDirectory, registry);

            Dictionary<string, SilverlightPageViewModel>.ValueCollection models = registry.Values;
            foreach (SilverlightPageViewModel m in models)
            {
                if (m.CustomRules != null)
                    foreach (FormCustomRule r in m.CustomRules)
                    {
                        yield return r;
                    }
                if (m.Root.GetType().BaseType.Name.Equals(typeof(Decisions.Silverlight.UI.Forms.ViewModelBase).Name))
                {
                    Decisions.Silverlight.UI.Forms.ViewModelBase viewModel = (Decisions.Silverlight.UI.Forms.ViewModelBase)m.Root;
                    yield return viewModel;
                }
                foreach (SilverFormComponentBase c in m.Root.GetChildrenAndSelf<SilverFormComponentBase>())
                {
                    yield return c;
                }
            }
        }
#endif

        public ActionResult RunRulesAtStartUP(FormCollection FormCollectiondata)
        {
            DataPair[] data = null;
            string formId = FormCollectiondata["_formId"];

            JavaScriptSerializer serializer = new JavaScriptSerializer();

            List<FormCustomRule> rules = new List<FormCustomRule>();
            if (Helpers.Helpers.RulesData.ContainsKey("CUSTOMRULES"))
            {
                rules = Helpers.Helpers.RulesData["CUSTOMRULES"];
            }

            List<ValidationIssue> issues = new List<ValidationIssue>();

            SilverFormComponentBase root = (SilverFormComponentBase)Helpers.Helpers.RulesData["Root"];
            IEnumerable<SilverFormComponentBase> Output = root.GetChildrenAndSelf<SilverFormComponentBase>();
            Dictionary<string, object> dictUIData = new Dictionary<string, object>();
            foreach (SilverFormComponentBase silverFormComponentBase in Output)
            {
                if (silverFormComponentBase.ComponentName != null)
                {
                    if (!dictUIData.ContainsKey(silverFormComponentBase.ComponentName))
                        dictUIData.Add(silverFormComponentBase.ComponentName, silverFormComponentBase);
                }
            }

            Dictionary<string, object> DictUIControls = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> entry in dictUIData)
            {
                if (entry.Value.GetType().BaseType.Name.Equals(typeof(Welnotec.Components.DataContentBase<object, object>).Name))
                {
                    DictUIControls.Add(entry.Key, entry.Value);
                }
            }

            //Code to trigger rule onload
            ConfigurationStorageServiceClient formSrv = new ConfigurationStorageServiceClient();
            ElementRegistration formRegistration = formSrv.GetByID(UserContextHolder.GetCurrentUserContext(), formId);

            string outcomePath = "";
            List<DataPair> form_data_onLoad = new List<DataPair>();

            OutcomeScenarioData[] outcomeData = formRegistration.OutcomeData;
            if (outcomeData == null) throw new Exception(String.Format("Outcome path '{0}' not found.", outcomePath));

            foreach (OutcomeScenarioData scenario in outcomeData)
            {
                DataDescription[] outputData = scenario.OutputData ?? new DataDescription[0];

                foreach (DataDescription outputDataDescription in outputData)
                {
                    //allow developer to specify a custom converter
                    string converterName = FormCollectiondata[String.Format("_{0}_converter", outputDataDescription.Name)];
                    IFormValueConverter converter = null;
                    if (!String.IsNullOrWhiteSpace(converterName))
                    {
                        Type converterType = TypeUtilities.FindTypeByFullName(converterName, true);
                        if (converterType == null) throw new Exception(String.Format("Type converter '{1}' for '{0}' not found.", outputDataDescription.Name, converterName));
                        if (typeof(IFormValueConverter).IsAssignableFrom(converterType))
                        {
                            converter = Activator.CreateInstance(converterType) as IFormValueConverter;
                        }
                    }

                    // grab metadata from form (if it exists)
                    string dynamicEditingContextId = FormCollectiondata[String.Format("_{0}_DynamicEditingContext", outputDataDescription.Name)];

                    // create dynamic editing context from id
                    object dynamicEditingContext = null;
                    if (!String.IsNullOrWhiteSpace(dynamicEditingContextId))
                    {
                        dynamicEditingContext = DynamicObjectContextProvider.GetRegisteredObject(dynamicEditingContextId);
                    }

                    // grab form value
                    object formValue = FormCollectiondata[outputDataDescription.Name];

                    if (formValue == null && converter == null && dynamicEditingContext == null) continue;

                    // convert to appropriate format
                    if (dynamicEditingContext != null) // if we're in a dynamic property grid, use that object rather than the string value
                    {
                        formValue = dynamicEditingContext;
                    }
                    else if (converter != null)    // if there's a converter, use it
                    {
                        formValue = converter.Convert((string)formValue, outputDataDescription.Type);
                    }
                    else // otherwise, see if there's a type and attempt to convert to that
                    {
                        string formValueType = FormCollectiondata[String.Format("_{0}_type", outputDataDescription.Name)];
                        if (!String.IsNullOrWhiteSpace(formValueType))
                        {
                            Type valueType = TypeUtilities.FindTypeByFullName(formValueType, true);
                            if (valueType == null) throw new Exception(String.Format("Type '{1}' for '{0}' not found.", outputDataDescription.Name, formValueType));

                            if (valueType == typeof(string[]))
                            {
                                formValue = new JavaScriptSerializer().Deserialize(formValue as string, valueType);
                            }
                            else
                            {
                                formValue = (formValue as string) == string.Empty && valueType.IsValueType ? null : Convert.ChangeType(formValue, valueType);
                            }
                        }
                    }

                    if (!DictUIControls.ContainsKey(outputDataDescription.Name))
                    {
                        form_data_onLoad.Add(new DataPair(outputDataDescription.Name, formValue));
                    }
                }
            }
            data = form_data_onLoad.ToArray();
            // run validations for elements with custom rules
            if (rules != null)
            {
                issues = RunFormValidation(formId, rules.ToArray(), data.ToArray()).ToList();
            }


            //Code to run CustomValidations on Silverlight UI Elements
            issues.AddRange(CustomValidations(data.ToList(), DictUIControls,"").ToList());

            //Code to merge rules + UI validations issues   
            string stringValidationForUIControls = string.Empty;
            if (FormCollectiondata["ValidationDataFromVisibility"] != null)
            {
                stringValidationForUIControls = FormCollectiondata["ValidationDataFromVisibility"];
            }
            var valNames = new string[0];
            if (!stringValidationForUIControls.Equals(""))
            {
                valNames = stringValidationForUIControls.Split('$');
            }

            Dictionary<string, object> dictValidationVisibleOnlyControls = new Dictionary<string, object>();
            foreach (var vVisibleComponent in valNames)
            {
                dictValidationVisibleOnlyControls.Add(vVisibleComponent, vVisibleComponent);
            }

            HashSet<ValidationIssue> listValidations = new HashSet<ValidationIssue>();
            if (issues.Count > 0)
            {
                foreach (ValidationIssue issue in issues)
                {
                    bool isadd = false;
                    FormCustomRule crule = issue.Source as FormCustomRule;
                    if (crule != null)
                    {
                        foreach (string componentName in crule.ApplyToControls ?? new string[0])
                        {
                            if (!dictValidationVisibleOnlyControls.ContainsKey(componentName))
                            {
                                if (dictUIData.ContainsKey(componentName))
                                {
                                    listValidations.Add(new ValidationIssue { Source = dictUIData[componentName], Reason = issue.Reason, Details = issue.Details, Level = issue.Level, ReferenceProperty = issue.ReferenceProperty });
                                    isadd = true;
                                }
                            }
                        }
                    }

                    if (!isadd)
                    {
                        if (issue.Source != null)
                        {
                            if (issue.Source.GetType() == typeof(FormCustomRule))
                            {
                                issue.Source = null;
                            }
                        }
                        listValidations.Add(issue);
                    }
                }
            }

            //Code to pass to Error message fix
            if (listValidations != null)
            {
                if (listValidations.ToArray().Length > 0)
                {
                    var dictValidationControls = new Dictionary<string, List<string>>();
                    foreach (ValidationIssue issue in listValidations)
                    {
                        if (issue.Source is Welnotec.Components.ContentBase<object>)
                        {
                            Welnotec.Components.ContentBase<object> contentBase = (Welnotec.Components.ContentBase<object>)issue.Source;
                            string componentName = contentBase.ComponentName.Replace(" ", "");
                            List<string> listValidationReasons = new List<string>();
                            if (dictValidationControls.ContainsKey(componentName))
                            {
                                listValidationReasons = dictValidationControls[componentName];
                                listValidationReasons.Add(issue.Reason);
                                dictValidationControls[componentName] = listValidationReasons;
                            }
                            else
                            {
                                listValidationReasons.Add(issue.Reason);
                                dictValidationControls.Add(componentName, listValidationReasons);
                            }
                        }
                    }
                    string _formErrors = serializer.Serialize(dictValidationControls);
                    
                        TempData["CustomRule"] = "handleError(" + _formErrors + ")";
                        return JavaScript("handleError(" + _formErrors + ")");
                }
                else
                {
                    TempData["CustomRule"] = "RemovehandleError()";
                    return JavaScript("RemovehandleError()");
                }
            }
            return null;
        }

        public ValidationIssue[] CustomValidations(List<DataPair> formdata, Dictionary<string, object> formdatathatproduceoutput, string outComePath = "")
        {
            List<ValidationIssue> issues = new List<ValidationIssue>();
            foreach (var pair in formdatathatproduceoutput)
            {
                ValidationIssue[] issue = GetRunTimeValidationIssuesForComponent(formdata, pair.Value, outComePath);

                if (issue != null && issue.Any()) issues.AddRange(issue);
            }

            return issues.ToArray();
        }
    }
}
