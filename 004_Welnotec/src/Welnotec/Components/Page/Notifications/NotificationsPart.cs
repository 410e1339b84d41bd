/*
 * A part with one setting: a list of notification types to exclude, chosen from a named string
 * list. The getter never returns null, so callers can enumerate the result directly.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using Decisions.Silverlight.UI.Controls;
using System;

namespace Welnotec.Components.Page.Notifications
{
    public class NotificationsPart : SilverPart
    {
        #region Parameters
        private String[] excludeTypes;
        #endregion

        #region Properties
        [WritableValue]
        [PropertyClassification(new string[] { "Notifications Settings" }, "Exclude Notification Types", 0)]
        [StringList("AllNotificationTypes")]
        public String[] ExcludeNotificationTypes 
        {
            // While the field is null, each get returns a new empty array, so changes made to the
            // returned array are not kept.
            get { return excludeTypes ?? new String[0]; }
            set 
            { 
                // Null may be stored here; the getter hides it.
                excludeTypes = value;
                OnPropertyChanged("ExcludeNotificationTypes");
            }
        }
        #endregion

    }

}
