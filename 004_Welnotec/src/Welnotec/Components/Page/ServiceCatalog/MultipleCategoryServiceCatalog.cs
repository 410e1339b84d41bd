/*
 * Configures a service catalog page part with an icon setting and two style flags. AlwaysShowIcons
 * defaults to true and its setter raises no change notification. The two style setters notify on
 * every assignment, so the visibility of UseCompactStyle, which is keyed to UseOldStyle, can
 * refresh.
 */
using Decisions.Silverlight.UI;
using Decisions.Silverlight.UI.Controls;
using TorveNor;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.ServiceLayer;

namespace Welnotec.Components.Page.ServiceCatalog
{
    public class MultipleCategoryServiceCatalog : SilverPart
    {
        [WritableValue]
        [PropertyClassification(0, "Always Show Icons", new [] { "Settings" })]
        public bool AlwaysShowIcons
        {
            get { return alwaysShowIcon; }
            set
            {
                alwaysShowIcon = value;
            }
        }
        /// <summary>
        /// The true initializer on this field, declared after its property, is the value a new part
        /// starts with.
        /// </summary>
        bool alwaysShowIcon = true;
        public MultipleCategoryServiceCatalog()
            : base()
        {
        }

        bool useOldStyle;
        [WritableValue]
        [PropertyClassification(10, "Old Style", new[] { "Style Info" })]
        public bool UseOldStyle
        {
            get { return useOldStyle; }
            set { useOldStyle = value;
            OnPropertyChanged("UseOldStyle");
            }
        }

        bool useCompactStyle = false;
        [WritableValue]
        [PropertyClassification(11, "Compact Style", new[] { "Style Info" })]
        [BooleanPropertyHidden("UseOldStyle", true)]
        public bool UseCompactStyle
        {
            get { return useCompactStyle; }
            set { useCompactStyle = value; OnPropertyChanged("UseCompactStyle"); }
        }
    }
}
