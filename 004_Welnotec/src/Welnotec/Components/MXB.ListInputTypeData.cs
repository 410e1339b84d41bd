using TorveNor.Design.ViewModel;
using TorveNor;


namespace Welnotec.Components
{
    /// <summary>
    /// Static is 0 and is therefore the default source.
    /// </summary>
    public enum ListInputTypeSource
    {
        /// <summary>
        /// Having the ListInput deliver the same data it receives as input.
        /// </summary>
        Static = 0,
        /// <summary>
        /// Having ListInput RPC with whatever data you set in the dataname box
        /// </summary>
        DataName = 1,
        
        /// <summary>
        /// Flow has no doc comment; its meaning is set by code that reads it.
        /// </summary>
        Flow = 2
    }

}
