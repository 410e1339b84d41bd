// Stand-in for the platform framework's ExcelServiceClient: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Excel
{
    public partial class ExcelServiceClient
    {
    }
}
