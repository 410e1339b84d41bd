// Stand-in for the platform's keyboard shortcut: not the maker's code.
namespace TorveNor.ServiceLayer.Services.ConfigurationStorage
{
    public partial class ShortcutInfo
    {
        public string KeyName { get; set; }
        public bool Control { get; set; }
        public bool Shift { get; set; }
        public bool Alt { get; set; }
    }
}
