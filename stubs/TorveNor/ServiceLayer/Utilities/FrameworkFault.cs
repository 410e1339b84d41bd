// Stand-in for the platform framework's FrameworkFault: not the maker's code.
namespace TorveNor.ServiceLayer.Utilities
{
    public partial class FrameworkFault
    {
        public int ErrorCode { get; set; }
        public string Message { get; set; }
    }
}
