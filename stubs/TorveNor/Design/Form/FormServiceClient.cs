// Stand-in for the platform's form service client: not the maker's code. Forms belong to the
// running flows of the stand-in store ("flowsessions", see FlowExecutionServiceClient); rules are
// rows of "rules" ({RuleId, DataName, Value}: a rule holds when its input of that name has that
// value).
using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor.Design.Flow.Service.Execution;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.Design.Form
{
    public partial class RuleDefinition
    {
        public string RuleId { get; set; }
        public string DataName { get; set; }
        public string Value { get; set; }
    }

    public partial class FormServiceClient
    {
        public DataPair[] GetFormData(AbstractUserContext userContext, string flowTrackingId, string stepTrackingId)
        {
            lock (PlatformStore.Sync)
                return FlowExecutionServiceClient.Session(flowTrackingId, stepTrackingId).Data;
        }

        /// <summary>Takes the form's data into the flow and moves it on to its next step, or back to the
        /// form before on the portal's go-back outcome ("GO_TO_PRIOR_STEP").</summary>
        public FlowExecutionStateInstruction ProcessForm(AbstractUserContext userContext, string flowTrackingId, string stepTrackingId, string outcomePath, DataPair[] formData)
        {
            lock (PlatformStore.Sync)
            {
                FlowSession session = FlowExecutionServiceClient.Session(flowTrackingId, stepTrackingId);
                var data = session.Data.ToList();
                foreach (DataPair pair in (formData ?? new DataPair[0]).Concat(new[] { new DataPair { Name = "OutcomePath", OutputValue = outcomePath } }))
                {
                    data.RemoveAll(d => d.Name == pair.Name);
                    data.Add(pair);
                }
                session.Data = data.ToArray();
                session.StepIndex = outcomePath == "GO_TO_PRIOR_STEP" ? Math.Max(0, session.StepIndex - 1) : session.StepIndex + 1;
                return FlowExecutionServiceClient.Next(session);
            }
        }

        public bool RunRuleOrFlow(AbstractUserContext userContext, string flowTrackingId, string ruleId, DataPair[] inputs)
        {
            lock (PlatformStore.Sync)
            {
                RuleDefinition rule = PlatformStore.Table<RuleDefinition>("rules").FirstOrDefault(r => r.RuleId == ruleId);
                if (rule == null)
                    throw new ArgumentException("No rule " + ruleId);
                DataPair input = (inputs ?? new DataPair[0]).FirstOrDefault(p => p != null && p.Name == rule.DataName);
                return string.Equals(Convert.ToString(input == null ? null : input.OutputValue), rule.Value, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
