// Stand-in for the platform framework's ChatData: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Chat
{
    public partial class ChatData
    {
    }
}
