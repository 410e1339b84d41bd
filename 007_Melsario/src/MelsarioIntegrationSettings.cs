using System;
using TorveNor.ServiceLayer;


namespace Melsario
{
    public partial class MelsarioIntegrationSettings : AbstractModuleSettings
    {
        /// <summary>
        /// Wraps MelsarioAPIUrlField, declared in another part of this partial class.
        /// </summary>
        public String MelsarioAPIUrl { get { return MelsarioAPIUrlField; } set { MelsarioAPIUrlField = value; } }
    } // class MelsarioIntegrationSettings
} // namespace Melsario
