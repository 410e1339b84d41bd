// Stand-in for the flow engine's flow entity (what a step factory hands to the flow designer):
// not the maker's code.
namespace TorveNor.Design.Flow
{
    public interface IFlowEntity
    {
    }
}
