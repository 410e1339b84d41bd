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
        InterfaceEntity,
        Branch,
        DataFormJSON,
        DataType,
        DocumentGenerator,
        ExternalRule,
        FormType,
        Inline,
        IntegrationConfig,
        Module,
        ModuleDependency,
        OrgChart,
        SubDecision,
        SubProcess,
        Subflow,
        UnknownElementLoadManual,
        WebService
    }
}
