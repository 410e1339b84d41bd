// Stand-in for the platform's flow execution service client: not the maker's code. Flows are rows
// of the "flows" table of TorveNor.StandIn.PlatformStore ({FlowId, Inputs, FormIds, Outputs}: the
// flow's inputs, the forms it shows one after another, and the data it gives at its end); a
// running flow is a row of "flowsessions" ({FlowTrackingId, FlowId, StepIndex, StepTrackingId,
// Data}: the data gathered so far). A flow shows its forms in order and then completes with its
// gathered data and its outputs.
using System;
using System.Collections.Generic;
using System.Linq;
using TorveNor.Design.Flow.Mapping;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.Design.Flow.Service.Execution
{
    public partial class FlowDefinition
    {
        public string FlowId { get; set; }
        public DataDescription[] Inputs { get; set; } = new DataDescription[0];
        public string[] FormIds { get; set; } = new string[0];
        public DataPair[] Outputs { get; set; } = new DataPair[0];
    }

    public partial class FlowSession
    {
        public string FlowTrackingId { get; set; }
        public string FlowId { get; set; }
        public int StepIndex { get; set; }
        public string StepTrackingId { get; set; }
        public DataPair[] Data { get; set; } = new DataPair[0];
    }

    public partial class FlowExecutionServiceClient
    {
        public DataDescription[] GetFlowInputs(AbstractUserContext userContext, string flowId)
        {
            lock (PlatformStore.Sync)
                return Flow(flowId).Inputs ?? new DataDescription[0];
        }

        /// <summary>Starts the flow; its first form comes as a suggestion that carries the form and its data.</summary>
        public FlowExecutionStateInstruction StartFlow(AbstractUserContext userContext, string flowId)
        {
            FlowExecutionStateInstruction next = StartFlowWithPositionalData(userContext, flowId, null);
            var form = next as NextFormInSessionInstruction;
            if (form == null)
                return next;
            return new SuggestNextFormInSessionInstruction { FlowTrackingId = form.FlowTrackingId, StepTrackingId = form.StepTrackingId, FormID = form.FormID, FormData = form.FormData };
        }

        public FlowExecutionStateInstruction StartFlowWithPositionalData(AbstractUserContext userContext, string flowId, DataPair[] data)
        {
            lock (PlatformStore.Sync)
            {
                Flow(flowId);
                var session = new FlowSession { FlowTrackingId = Guid.NewGuid().ToString(), FlowId = flowId, Data = data ?? new DataPair[0] };
                PlatformStore.Table<FlowSession>("flowsessions").Add(session);
                return Next(session);
            }
        }

        /// <summary>Runs the flow to its end without showing forms: its outputs with the data given.</summary>
        public FlowCompletedInstruction RunSyncFlowWithData(AbstractUserContext userContext, string flowId, DataPair[] data)
        {
            lock (PlatformStore.Sync)
                return new FlowCompletedInstruction { FlowTrackingId = Guid.NewGuid().ToString(), ResultData = (Flow(flowId).Outputs ?? new DataPair[0]).Concat(data ?? new DataPair[0]).ToArray() };
        }

        internal static FlowDefinition Flow(string flowId)
        {
            FlowDefinition flow = PlatformStore.Table<FlowDefinition>("flows").FirstOrDefault(f => f.FlowId == flowId);
            if (flow == null)
                throw new ArgumentException("No flow " + flowId);
            return flow;
        }

        internal static FlowSession Session(string flowTrackingId, string stepTrackingId)
        {
            FlowSession session = PlatformStore.Table<FlowSession>("flowsessions").FirstOrDefault(s => s.FlowTrackingId == flowTrackingId);
            if (session == null || stepTrackingId != null && session.StepTrackingId != stepTrackingId)
                throw new InvalidOperationException("The form or flow is no longer current");
            return session;
        }

        /// <summary>The session's next form, or its end (the session is then dropped).</summary>
        internal static FlowExecutionStateInstruction Next(FlowSession session)
        {
            FlowDefinition flow = Flow(session.FlowId);
            if (session.StepIndex < (flow.FormIds ?? new string[0]).Length)
            {
                session.StepTrackingId = Guid.NewGuid().ToString();
                PlatformStore.Save("flowsessions");
                return new NextFormInSessionInstruction
                {
                    FlowTrackingId = session.FlowTrackingId,
                    StepTrackingId = session.StepTrackingId,
                    FormID = flow.FormIds[session.StepIndex],
                    FormData = session.Data
                };
            }
            PlatformStore.Table<FlowSession>("flowsessions").Remove(session);
            PlatformStore.Save("flowsessions");
            return new FlowCompletedInstruction { FlowTrackingId = session.FlowTrackingId, ResultData = session.Data.Concat(flow.Outputs ?? new DataPair[0]).ToArray() };
        }
    }
}
