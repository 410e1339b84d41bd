// Stand-in for the platform's element (component) registration: not the maker's code. Rows of the
// table "elementregistrations" of TorveNor.StandIn.PlatformStore.
using TorveNor.Design.Flow.Mapping;

namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class ElementRegistration
    {
        public string ComponentRegistrationId { get; set; }
        public string Name { get; set; }
        public string EntityName { get; set; }
        public string ClassName { get; set; }
        public string EntityFolderID { get; set; }
        public ElementType[] ElementAttribute { get; set; }
        public DataDescription[] InputData { get; set; }
        public OutcomeScenarioData[] OutcomeData { get; set; }
    }
}
