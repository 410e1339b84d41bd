// Stand-in for the platform's module-settings store: not the maker's code. Table "modulesettings"
// of TorveNor.StandIn.PlatformStore holds one row for each settings class; Instance is that row
// (a new one, held but not yet saved, when the table has none) and SaveSettings writes it.
using System.Linq;
using TorveNor.StandIn;

namespace TorveNor.ServiceLayer
{
    public static partial class ModuleSettingsAccessor<T> where T : AbstractModuleSettings, new()
    {
        private const string Table = "modulesettings";

        public static T Instance
        {
            get
            {
                lock (PlatformStore.Sync)
                {
                    var rows = PlatformStore.Table<AbstractModuleSettings>(Table);
                    T settings = rows.OfType<T>().FirstOrDefault();
                    if (settings == null)
                    {
                        settings = new T();
                        rows.Add(settings);
                    }
                    return settings;
                }
            }
        }

        public static void SaveSettings()
        {
            lock (PlatformStore.Sync)
            {
                T settings = Instance;
                PlatformStore.Save(Table);
            }
        }
    }
}
