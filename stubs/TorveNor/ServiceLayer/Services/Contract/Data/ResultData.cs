// Stand-in for the platform framework's ResultData: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Contract.Data
{
    public partial class ResultData
    {
    }
}
