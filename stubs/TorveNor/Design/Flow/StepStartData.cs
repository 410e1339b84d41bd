// Stand-in for the flow engine's step input: not the maker's code. The flow data handed to a
// step, by input name.
using System.Collections.Generic;

namespace TorveNor.Design.Flow
{
    public partial class StepStartData
    {
        public StepStartData(IDictionary<string, object> data)
        {
            Data = new Dictionary<string, object>(data);
        }

        public Dictionary<string, object> Data { get; private set; }
    }
}
