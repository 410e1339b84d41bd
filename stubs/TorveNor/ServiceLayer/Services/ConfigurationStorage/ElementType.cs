// Stand-in for the platform framework's kinds of designer elements: not the maker's code.

namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public enum ElementType
    {
        Flow,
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
        Page,
        Report,
        Rule,
        SubDecision,
        SubProcess,
        Subflow,
        UnknownElementLoadManual,
        WebService
    }
}
