// Stand-in for the flow engine's step result: not the maker's code. The exit point a step left by
// and the data it put out, by name.
using System.Collections.Generic;

namespace TorveNor.Design.Flow
{
    public partial class ResultData
    {
        public ResultData(string exitPointName, IDictionary<string, object> data)
        {
            ExitPointName = exitPointName;
            Data = new Dictionary<string, object>(data);
        }

        public string ExitPointName { get; private set; }

        public Dictionary<string, object> Data { get; private set; }
    }
}
