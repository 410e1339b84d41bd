// Stand-in for the platform's translation service client: not the maker's code. Help messages are
// rows of the "helpmessages" table of TorveNor.StandIn.PlatformStore ({Key, Message}).
using System.Linq;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer.Services.Translation
{
    public partial class HelpMessage
    {
        public string Key { get; set; }
        public string Message { get; set; }
    }

    public partial class TranslationServiceClient
    {
        public string GetHelpMessage(AbstractUserContext userContext, string key)
        {
            lock (PlatformStore.Sync)
            {
                HelpMessage message = PlatformStore.Table<HelpMessage>("helpmessages").FirstOrDefault(m => m.Key == key);
                return message == null ? null : message.Message;
            }
        }
    }
}
