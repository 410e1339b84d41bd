// Stand-in for the platform framework's ChatClosingOptions: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Chat
{
    public enum ChatClosingOptions
    {
        None
    }
}
