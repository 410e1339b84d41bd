// Stand-in for the flow designer's service: not the maker's code. Holds the step factories that
// modules register, for the designer's toolbox.
using System.Collections.Generic;

namespace TorveNor.Design.Flow.Service
{
    public static partial class FlowEditService
    {
        private static readonly List<IFlowEntityFactory> factories = new List<IFlowEntityFactory>();

        public static void RegisterModuleBasedFlowStepFactory(IFlowEntityFactory factory)
        {
            lock (factories)
                factories.Add(factory);
        }

        public static IFlowEntityFactory[] GetModuleBasedFlowStepFactories()
        {
            lock (factories)
                return factories.ToArray();
        }
    }
}
