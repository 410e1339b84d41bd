// Stand-in for the platform framework's ChatType: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Chat
{
    public enum ChatType
    {
        OTO
    }
}
