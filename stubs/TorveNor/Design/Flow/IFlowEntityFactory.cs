// Stand-in for the flow designer's step factory: not the maker's code. The designer walks the
// factory's toolbox categories, lists the steps under a category and asks for a step by its id.
namespace TorveNor.Design.Flow
{
    public interface IFlowEntityFactory
    {
        string[] GetRootCategories(string flowId, string folderId);

        string[] GetSubCategories(string[] nodes, string flowId, string folderId);

        FlowStepToolboxInformation[] GetStepsInformation(string[] nodes, string flowId, string folderId);

        IFlowEntity CreateStep(string[] nodes, string stepId);
    }
}
