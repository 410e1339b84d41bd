// Stand-in for the platform framework's action asking for a time span: not the maker's code.
using System;
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public partial class GetTimeSpanAction : BaseGetDataAction<TimeSpan>
    {
    }
}
