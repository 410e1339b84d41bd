// Stand-in for the flow engine's step: not the maker's code. The engine runs a step with the flow
// data bound to its inputs and follows the exit point of its result.
namespace TorveNor.Design.Flow
{
    public interface IStep : IFlowEntity
    {
        ResultData Run(StepStartData data);
    }
}
