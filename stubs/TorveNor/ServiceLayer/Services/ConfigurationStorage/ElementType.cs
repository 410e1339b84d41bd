// Stand-in for the platform framework's ElementType: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public enum ElementType
    {
        AdaptiveReport,
        Branch,
        DataFormJSON,
        DataType,
        DecisionFlow,
        DocumentGenerator,
        ExternalRule,
        Flow,
        FormType,
        Inline,
        IntegrationConfig,
        InterfaceEntity,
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
