// Stand-in for the platform framework's base of the actions that ask for one value: not the
// maker's code.
using TorveNor.ServiceLayer.Actions;

namespace TorveNor.ServiceLayer.Actions.Common
{
    public abstract partial class BaseGetDataAction<T> : BaseActionType
    {
        public string Title { get; set; }
        public string Label { get; set; }
        /// <summary>The value given last time, offered as the default.</summary>
        public T CurrentAnswer { get; set; }
    }
}
