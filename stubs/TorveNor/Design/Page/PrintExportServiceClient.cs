// Stand-in for the platform framework's PrintExportServiceClient: not the maker's code.
namespace TorveNor.Design.Page
{
    public partial class PrintExportServiceClient
    {
    }
}
