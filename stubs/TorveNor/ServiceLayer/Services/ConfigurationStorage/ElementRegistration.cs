// Stand-in for the platform framework's registration of a designer element: not the maker's code.

namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class ElementRegistration
    {
        public string ComponentRegistrationId { get; set; }
        public string Name { get; set; }
        public string FolderId { get; set; }
        public ElementType[] ElementAttribute { get; set; } = new ElementType[0];
        public bool AllowRESTAPICalls { get; set; }
        public bool ShouldGenarateService { get; set; }
        public string GenratedServiceName { get; set; }
        public TorveNor.Design.Flow.Mapping.DataDescription[] InputData { get; set; } = new TorveNor.Design.Flow.Mapping.DataDescription[0];
        public TorveNor.Design.Flow.Mapping.OutcomeScenarioData[] OutcomeData { get; set; } = new TorveNor.Design.Flow.Mapping.OutcomeScenarioData[0];
    }
}
