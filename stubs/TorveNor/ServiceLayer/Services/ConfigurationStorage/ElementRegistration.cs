// Stand-in for the platform's element (component) registration: not the maker's code. Held in the
// rows of the table "elements" of TorveNor.StandIn.PlatformStore (see ConfigurationStorageServiceClient).
using TorveNor.Design.Flow.Mapping;

namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class ElementRegistration
    {
        public string ComponentRegistrationId { get; set; }
        public string Name { get; set; }
        public string EntityName { get; set; }
        public string ClassName { get; set; }
        /// <summary>The folder the element is in.</summary>
        public string EntityFolderID { get; set; }
        public ElementType[] ElementAttribute { get; set; } = new ElementType[0];
        public bool AllowRESTAPICalls { get; set; }
        public bool ShouldGenarateService { get; set; }
        public string GenratedServiceName { get; set; }
        public DataDescription[] InputData { get; set; } = new DataDescription[0];
        public OutcomeScenarioData[] OutcomeData { get; set; } = new OutcomeScenarioData[0];
    }
}
