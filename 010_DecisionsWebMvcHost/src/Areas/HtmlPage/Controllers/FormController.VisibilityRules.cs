/*
 * Evaluates a form's visibility and enablement rules and returns JavaScript that the page runs to
 * update its components. RunVisibilityRules gathers the posted values and the form data kept in
 * TempData into one dictionary keyed by name. On first use it also builds cached maps from rule
 * names to their last results and from controls to the rules that target them. It then runs each
 * rule, or only the rule named in EventData, through InternalRun, which maps inputs with
 * GetInputData and calls the form service. The results update the cache and decide which controls
 * go into the Visibility and EnableDisable lists, and custom rules run through RunRulesAtStartUP
 * when CUSTOMRULES is present.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using TorveNor;
using TorveNor.Design.Form;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.Utilities;
using Decisions.Silverlight.UI.Forms;
using Decisions.Web.Mvc.Host.Models.HostManager;
using TorveNor.Design.Flow.Mapping;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Utilities;
using Decisions.Web.Mvc.Host.Models.PropertyGrid;
using Decisions.Web.Mvc.Host.Helpers;
using Decisions.Web.Security;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Controllers
{
	public partial class FormController : Controller
	{
		/// <summary>
		/// Expects the hidden fields _formId, _flowTrackingId and _hasVisibilityRules, plus an
		/// optional EventData field. Per-field metadata arrives as _{name}_converter,
		/// _{name}_DynamicEditingContext and _{name}_type.
		/// </summary>
		public ActionResult RunVisibilityRules(FormCollection FormCollectiondata)
		{
			var formId = FormCollectiondata["_formId"];
			var flowTrackingId = FormCollectiondata["_flowTrackingId"];
			// A missing field gives null, which converts to false; text other than true or false
			// makes Convert.ToBoolean throw a FormatException.
			var hasRulestoRun = System.Convert.ToBoolean(FormCollectiondata["_hasVisibilityRules"]);
			var eventData = "";

			if (FormCollectiondata["EventData"] != null)
			{
				eventData = FormCollectiondata["EventData"];
			}

			JavaScriptSerializer serializer = new JavaScriptSerializer();

			// Reading TempData marks the entry for removal, so writing it back keeps the form data
			// available to the next request.
			var formData = (DataPair[]) TempData[formId];
			TempData[formId] = formData;

			var visibilityRules = new List<FormVisibilityRule>();
			visibilityRules = Helpers.Helpers.RulesData["VISIBILITYRULES"];

			var issues = new List<ValidationIssue>();

			// When _hasVisibilityRules is false, the rule list becomes an empty array, so no rule
			// runs and the cache is built empty.
			var rulesArray = (hasRulestoRun) ? visibilityRules.ToArray() : null;

			if (rulesArray == null)
			{
				rulesArray = new FormVisibilityRule[0];
			}

			// Rules lacking a name or an id are dropped, since the name keys the cache and the id
			// selects the rule the service runs.
			var validRules =
				rulesArray.Where(r => r != null && !string.IsNullOrWhiteSpace(r.RuleName) && !string.IsNullOrWhiteSpace(r.RuleId)).ToArray();

			var csc = new TorveNor.ServiceLayer.Services.ConfigurationStorage.ConfigurationStorageServiceClient();

			// GetByID loads the stored form entity, and its OutcomeData lists the outputs whose
			// posted values are read below.
			var e = csc.GetByID(UserContextHolder.GetCurrentUserContext(), formId);

			var path = "";
			var outputs = e.OutcomeData;

			if (outputs == null)
				throw new Exception(string.Format("Outcome path '{0}' not found.", path));

			var root = (SilverFormComponentBase) Helpers.Helpers.RulesData["Root"];
			var children =
				root.GetChildrenAndSelf<SilverFormComponentBase>();

			Dictionary<string, object> componentsDict = new Dictionary<string, object>();
			// Components are keyed by ComponentName, and the first component with a given name
			// wins. Only controls found in this dictionary can appear in the response.
			foreach (var component in children)
			{
				if (component.ComponentName != null)
				{
					if (!componentsDict.ContainsKey(component.ComponentName))
						componentsDict.Add(component.ComponentName, component);
				}
			}


			foreach (var data in formData)
			{
				if (data.OutputValue != null)
				{
					// DateTime values are converted to local time in place, which changes the same
					// DataPair objects that were just put back into TempData.
					if (data.OutputValue.GetType().Name == "DateTime")
					{
						DateTime date = (DateTime) data.OutputValue;
						date = date.ToLocalTime();

						data.OutputValue = date;
					}
				}
			}

			var inputData = visibilityRules.Select(h => h.RuleInputs)
				.Where(i => i != null && i.Length > 0).ExpandLists().Distinct(new FormCustomRuleInputDataComparer()).ToArray();

			Dictionary<string, object> formInputsDict = new Dictionary<string, object>();

			foreach (var output in outputs)
			{
				// Outputs without data descriptions contribute nothing.
				var outputData = output.OutputData ?? new DataDescription[0];

				foreach (var data in outputData)
				{
					var converterStr = FormCollectiondata[string.Format("_{0}_converter", data.Name)];
					IFormValueConverter conv = null;
					// The converter type is named in _{name}_converter. A type that does not
					// implement IFormValueConverter leaves conv null, so the value falls through
					// to the type-based path.
					if (!string.IsNullOrWhiteSpace(converterStr))
					{
						var converterType = TypeUtilities.FindTypeByFullName(converterStr, true);

						if (converterType == null)
							throw new Exception(string.Format("Type converter '{1}' for '{0}' not found.",
								data.Name, converterStr));

						if (typeof(IFormValueConverter).IsAssignableFrom(converterType))
							conv = Activator.CreateInstance(converterType) as IFormValueConverter;
					}

					var dynamicEditingContextKey = FormCollectiondata[string.Format("_{0}_DynamicEditingContext", data.Name)];
					object raw = null;

					// A registered dynamic editing context object takes precedence over both the
					// converter and the posted text.
					if (!string.IsNullOrWhiteSpace(dynamicEditingContextKey))
					{
						raw = DynamicObjectContextProvider.GetRegisteredObject(dynamicEditingContextKey);
					}

					object postValue = FormCollectiondata[data.Name];

					// A field with no posted value, no converter and no context object is skipped
					// entirely.
					if (postValue == null && conv == null && raw == null)
						continue;

					if (raw != null)
					{
						postValue = raw;
					}
					else if (conv != null)
					{
						postValue = conv.Convert((string) postValue, data.Type);
					}
					else
					{
						var typeString = FormCollectiondata[string.Format("_{0}_type", data.Name)];
						if (!string.IsNullOrWhiteSpace(typeString))
						{
							var type = TypeUtilities.FindTypeByFullName(typeString, true);
							if (type == null)
								throw new Exception(string.Format("Type '{1}' for '{0}' not found.", data.Name, typeString));

							// string[] values arrive as JSON text, e.g. ["a","b"], and other types
							// go through Convert.ChangeType. An empty string for a value type such
							// as int becomes null instead of throwing.
							if (type == typeof(string[]))
							{
								postValue = new JavaScriptSerializer().Deserialize(postValue as string, type);
							}
							else
							{
								postValue = (postValue as string) == string.Empty && type.IsValueType ? null : Convert.ChangeType(postValue, type);
							}
						}
					}

					// An output name repeated across outcomes keeps the first value found.
					if (!formInputsDict.ContainsKey(data.Name))
					{
						formInputsDict.Add(data.Name, postValue);
					}
				}
			}

			// The cache fields are built only while they are null, so later calls reuse the rules
			// from the first call. Each rule starts with the result true. EnableComponents rules
			// are indexed into componentEnableRules, and every other behavior goes into
			// componentVisibilityRules.
			if (visibilityRulesCache == null)
			{
				visibilityRulesCache = new Dictionary<string, Tuple<FormVisibilityRule, bool?>>();
				componentVisibilityRules = new Dictionary<string, List<string>>();
				componentEnableRules = new Dictionary<string, List<string>>();

				foreach (var rule in validRules)
				{
					// Of several rules with the same name, only the first is kept.
					if (visibilityRulesCache.ContainsKey(rule.RuleName))
						continue;

					visibilityRulesCache[rule.RuleName] = new Tuple<FormVisibilityRule, bool?>(rule, true);

					var dictToPopulate = rule.Behavior == FormVisibilityRuleType.EnableComponents
						? componentEnableRules
						: componentVisibilityRules;

					foreach (var controlId in rule.ApplyToControls ?? new string[0])
					{
						if (string.IsNullOrWhiteSpace(controlId))
							continue;

						if (!dictToPopulate.ContainsKey(controlId))
							dictToPopulate[controlId] = new List<string>();

						if (!dictToPopulate[controlId].Contains(rule.RuleName))
							dictToPopulate[controlId].Add(rule.RuleName);
					}
				}
			}


			var ruleResults = new List<Tuple<string, bool?>>();

			// Rule inputs that were not posted are filled from the stored form data by name, using
			// FormDataName when it is set and FormInputName otherwise. Stored entries whose value
			// is null are skipped.
			foreach (var rule in validRules)
			{
				foreach (var input in rule.RuleInputs ?? new FormCustomRuleInput[0])
				{
					var key = input.FormDataName != null ? input.FormDataName : input.FormInputName;
					if (!formInputsDict.ContainsKey(key))
					{
						foreach (var data in formData)
						{
							if (data.OutputValue != null)
							{
								if (data.Name.Equals(key))
								{
									formInputsDict.Add(key, data.OutputValue);
								}
							}
						}
					}
				}
			}


			// With no EventData every rule runs. Otherwise EventData is split on '$' and only
			// rules named by the first segment run, e.g. "ShowAddress$x" runs ShowAddress alone.
			if (eventData.Equals(""))
			{
				foreach (var rule in validRules)
				{
					ruleResults.Add(InternalRun(formInputsDict, flowTrackingId, rule));
				}
			}
			else
			{
				foreach (var rule in validRules)
				{
					if (rule.RuleName.Equals(eventData.Split('$')[0]))
					{
						ruleResults.Add(InternalRun(formInputsDict, flowTrackingId, rule));
					}
				}
			}


			var affectedControls = new HashSet<string>();

			// Each result overwrites the cached value for its rule, and every control the rule
			// targets is marked affected, whatever the result.
			foreach (var ruleResult in ruleResults)
			{
				if (!visibilityRulesCache.ContainsKey(ruleResult.Item1))
					continue;

				var rule = visibilityRulesCache[ruleResult.Item1];
				visibilityRulesCache[ruleResult.Item1] = new Tuple<FormVisibilityRule, bool?>(rule.Item1, ruleResult.Item2);

				foreach (var controlId in rule.Item1.ApplyToControls ?? new string[0])
				{
					if (string.IsNullOrWhiteSpace(controlId))
						continue;

					affectedControls.Add(controlId);
				}
			}

			var componentsOut = new Dictionary<string, List<string>>();
			componentsOut.Add("Visibility", new List<string>());
			componentsOut.Add("EnableDisable", new List<string>());

			var validatedControlIds = string.Empty;
			foreach (var controlId in affectedControls)
			{
				if (string.IsNullOrWhiteSpace(controlId) || !componentsDict.ContainsKey(controlId))
					continue;

				if (componentVisibilityRules.ContainsKey(controlId))
				{
					// A control qualifies when the first of its rules found in the cache holds a
					// non-null result. A failed service call leaves null, and a control without
					// any cached rule gives false.
					var controlVisibility = componentVisibilityRules[controlId]
						.Where(r => visibilityRulesCache.ContainsKey(r))
						.Select(r => visibilityRulesCache[r].Item2)
						.FirstOrDefault().HasValue;

					if (controlVisibility)
					{
						List<string> tempList = new List<string>();

						tempList = componentsOut["Visibility"];

						tempList.Add(controlId);

						componentsOut["Visibility"] = tempList;
					}
				}

				if (componentEnableRules.ContainsKey(controlId))
				{
					// This is the same test for enablement rules, so one control can land in both
					// lists.
					var controlEnablement = componentEnableRules[controlId]
						.Where(r => visibilityRulesCache.ContainsKey(r))
						.Select(r => visibilityRulesCache[r].Item2)
						.FirstOrDefault().HasValue;


					if (controlEnablement)
					{
						List<string> tempList = new List<string>();

						tempList = componentsOut["EnableDisable"];

						tempList.Add(controlId);

						componentsOut["EnableDisable"] = tempList;

					}
				}

				// Affected controls found on the form are joined with '$', e.g. "txtName$ddlCity".
				if (validatedControlIds.Equals(string.Empty))
				{
					validatedControlIds += controlId;
				}
				else
				{
					validatedControlIds = validatedControlIds + '$' + controlId;
				}
			}

			// When no control qualified, the list from the previous request is carried over in
			// TempData and kept for the next request.
			if (!validatedControlIds.Equals(""))
				TempData["VisibleControls"] = validatedControlIds;
			else
			{
				validatedControlIds = Convert.ToString(TempData["VisibleControls"]);
				TempData["VisibleControls"] = validatedControlIds;
			}


			// The joined ids are added to the posted collection before it is passed to
			// RunRulesAtStartUP.
			FormCollectiondata.Add("ValidationDataFromVisibility", validatedControlIds);

			var jsonComponents = serializer.Serialize(componentsOut);
			int seenResults = 0;
			bool newValue = false;
			// Only the first rule result counts. newValue is true when that result is true, and
			// false when it is false or null, or when there were no results.
			foreach (var ruleResult in ruleResults)
			{
				if (seenResults == 0)
				{
					newValue = Convert.ToBoolean(ruleResult.Item2);
					seenResults += 1;
				}
			}

			ActionResult actionevent = null;

			// The custom-rule action is computed whenever CUSTOMRULES exists. It is returned only
			// in the event case with no affected control; otherwise the script in
			// TempData["CustomRule"] is appended to the response.
			if (Helpers.Helpers.RulesData.ContainsKey("CUSTOMRULES"))
			{
				actionevent = RunRulesAtStartUP(FormCollectiondata);
			}

			// With no affected control, an event call removes the added field and returns the
			// custom-rule result, which is null if there are no custom rules. A non-event call
			// returns a logging script.
			if (affectedControls.Count <= 0)
			{
				if (!eventData.Equals(""))
				{
					FormCollectiondata.Remove("ValidationDataFromVisibility");

					return actionevent;
				}
				return JavaScript("console.log('No Issues');");
			}
			else if (affectedControls.Count > 0)
			{
				// newValue true selects handleComponentsVisibilityOnEvent, otherwise
				// handleComponentsVisibility, and each receives a JSON object holding the
				// Visibility and EnableDisable arrays.
				if (!Helpers.Helpers.RulesData.ContainsKey("CUSTOMRULES"))
				{
					if (newValue)
					{
						return JavaScript("handleComponentsVisibilityOnEvent(" + jsonComponents + ")");
					}

					return JavaScript("handleComponentsVisibility(" + jsonComponents + ")");
				}
				else
				{
					return newValue
						? JavaScript("handleComponentsVisibilityOnEvent(" + jsonComponents + "); " + TempData["CustomRule"])
						: JavaScript("handleComponentsVisibility(" + jsonComponents + "); " + TempData["CustomRule"]);
				}
			}

			return JavaScript("console.log('No Issues');");

		}

		/// <summary>
		/// Builds a name-to-value dictionary from form data, and the first pair with a given name
		/// wins.
		/// </summary>
		IDictionary<string, object> getFormData(DataPair[] formDATA)
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			try
			{
				foreach (var field_write in formDATA)
				{
					if (!data.ContainsKey(field_write.Name))
					{
						data.Add(field_write.Name, field_write.OutputValue);
					}
				}
			}
			catch (System.Exception ex)
			{
				throw ex;
			}

			return data;
		}

		/// <summary>
		/// Maps each rule input, in order, to one DataPair named by its IName. Form inputs read
		/// rawData by FormDataName and Component inputs by FormInputName, and a missing key yields
		/// false. Any other input type yields a pair with no value.
		/// </summary>
		protected static DataPair[] GetInputData(IDictionary<string, object> rawData, FormCustomRuleInput[] inputs)
		{
			var inputData = new List<DataPair>();

			foreach (var input in inputs)
			{
				DataPair pair = null;


				if (input.InputType == FormCustomRuleInputType.Form)
				{
                    if (!String.IsNullOrWhiteSpace(input.FormDataName) && rawData.ContainsKey(input.FormDataName))
                    {
                        pair = new DataPair
                        {
                            Name = input.IName,
                            OutputValue = rawData[input.FormDataName]
                        };
                    }
                    else
                    {
                        pair = new DataPair
                        {
                            Name = input.IName,
                            OutputValue = false
                        };
                    }
				}
				else if (input.InputType == FormCustomRuleInputType.Component)
				{
                    if (!String.IsNullOrWhiteSpace(input.FormInputName) && rawData.ContainsKey(input.FormInputName))
                    {
                        pair = new DataPair
                        {
                            Name = input.IName,
                            OutputValue = rawData[input.FormInputName]
                        };
                    }
                    else
                    {
                        pair = new DataPair
                        {
                            Name = input.IName,
                            OutputValue = false
                        };
                    }
				}

				if (pair == null)
					pair = new DataPair {Name = input.IName};

				inputData.Add(pair);
			}

			return inputData.ToArray();
		}

		/// <summary>
		/// Returns the rule name with the service result, or with null when the call throws or is
		/// skipped. A single-input rule runs only when that input's value is non-null. A rule with
		/// no inputs fails on FirstOrDefault inside the try, so it ends with null.
		/// </summary>
		protected Tuple<string, bool?> InternalRun(IDictionary<string, object> rawData, string flowTrackingId,
			FormVisibilityRule rule)
		{
			var inputData = GetInputData(rawData, rule.RuleInputs ?? new FormCustomRuleInput[0]);
			var fs = new FormServiceClient();

			bool? result = null;
			try
			{
				if (inputData != null)
				{
					if (inputData.Length > 1)
					{
						result = fs.RunRuleOrFlow(UserContextHolder.GetCurrentUserContext(), flowTrackingId, rule.RuleId, inputData);
					}
					else
					{
						if (inputData.FirstOrDefault().OutputValue != null)

							result = fs.RunRuleOrFlow(UserContextHolder.GetCurrentUserContext(), flowTrackingId, rule.RuleId,
								inputData);
					}
				}
			}
			catch (Exception)
			{
			}

			return new Tuple<string, bool?>(rule.RuleName, result);
		}
	}

}
