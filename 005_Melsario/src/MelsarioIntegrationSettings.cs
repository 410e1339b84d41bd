/*
 * Holds one setting, the web service address, as a writable, serializable module settings entry
 * that starts as an empty string. GetActions adds an edit action for this type ahead of the
 * actions the base class supplies. Initialize saves the settings through ModuleSettingsAccessor.
 */
using System.Collections.Generic;
using System.Linq;
using TorveNor;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using System.ServiceModel;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Services;
using TorveNor.ServiceLayer;
using System.Runtime.Serialization;
using TorveNor.Utilities;

namespace Melsario
{
    /// <summary>
    /// Administrators edit this entry through the "Edit Settings" action, and the steps read
    /// MelsarioAPIUrl each time they call the service.
    /// </summary>
    [Writable()]
    [DataContract]
    public class MelsarioIntegrationSettings : AbstractModuleSettings, IInitializable
    {
        /// <summary>
        /// Defaults to empty. GetService copies whatever this holds onto the proxy, including an
        /// empty value.
        /// </summary>
        private string baseMelsarioURL = "";
        [DataMember]
        public string MelsarioAPIUrl
        {
            get { return baseMelsarioURL; }
            set { baseMelsarioURL = value; }
        }
        #region IActionProvider Members

        /// <summary>
        /// The edit action comes first in the result, followed by the base class's actions for the
        /// same user and action types.
        /// </summary>
        public override BaseActionType[] GetActions(TorveNor.ServiceLayer.Utilities.AbstractUserContext userContext, EntityActionType[] types)
        {
            List<BaseActionType> returnValue = new List<BaseActionType>();

            returnValue.Add(new EditEntityAction(typeof(MelsarioIntegrationSettings), "Edit Settings", "Edit the Melsario Integration Settings."));
            returnValue.AddRange(base.GetActions(userContext, types));

            return returnValue.ToArray();
        }
        #endregion

        #region IInitializable Members

        public void Initialize()
        {
            ModuleSettingsAccessor<MelsarioIntegrationSettings>.SaveSettings();
        }
        #endregion
    }
}
