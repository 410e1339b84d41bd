// Stand-in for the platform's named session (a session kept under a name for share links; a row of the stand-in store's "namedsessions" table): not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class NamedSession
    {
        public string Id { get; set; }
        public string EntityName { get; set; }
        public string SessionValue { get; set; }
    }
}
