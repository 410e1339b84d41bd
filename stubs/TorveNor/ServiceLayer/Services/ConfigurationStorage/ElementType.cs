// Stand-in for the platform's kinds of registered element: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public enum ElementType
    {
        Flow,
        Rule,
        Page,
        Report,
        DecisionFlow,
        AdaptiveReport,
        InterfaceEntity
    }
}
