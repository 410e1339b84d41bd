// The generated data-contract part that the client-side copies of MelsarioIntegrationSettings
// (009, and 007, which says so) wrap and lack: the field behind MelsarioAPIUrl.
namespace Melsario {
    public partial class MelsarioIntegrationSettings {

    private string MelsarioAPIUrlField;
}
}
