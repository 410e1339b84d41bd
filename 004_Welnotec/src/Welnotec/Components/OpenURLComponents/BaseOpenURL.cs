/*
 * Shared designer settings for components that open a URL in a browser window. The URL is either
 * fixed, optionally relative to a base URL, or taken from a named data item. DataNameRequired
 * picks which one applies, and the URL fields are hidden while it is true. Window height, width
 * and a chromeless flag complete the settings. Every setter returns early on an unchanged value
 * before raising its notice.
 */
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Welnotec.Components.OpenURLComponents
{
    public abstract class BaseOpenURL<T> : ContentBase<T>
    {
        [WritableValue]
        [PropertyClassification(2, "Data Name", new string[] {"Data"})]
        [PropertyHiddenByValue("DataNameRequired", true, false)]
        public string DataName { 
            get
            {
                // Reads as empty instead of null.
                return dataName ?? string.Empty;
            }
            set
            {
                // Compares through the getter, so setting null while the field is null or empty
                // counts as no change. A null value is stored as an empty string.
                if (DataName == value)
                    return;
                dataName = value ?? string.Empty;
                OnPropertyChanged("DataName");

            }
        }

        string dataName;

        [WritableValue]
        [PropertyClassification(1, "URL from Data Name", new string[] {"Data"})]
        public bool DataNameRequired { 
            get
            {
                return dataNameRequired;
            } 
            set
            {
                if (dataNameRequired == value)
                    return;
                dataNameRequired = value;
                OnPropertyChanged("DataNameRequired");
            }
        }

        bool dataNameRequired = false;

        [PropertyHiddenByValue("DataNameRequired", true)]
        [PropertyClassification(0, "URL", new string[] { "URL Information" })]
        [WritableValue]
        public string URL
        {
            get
            {
                return url;
            }
            set
            {
                if (url == value)
                    return;
                url = value;
                OnPropertyChanged("URL");
            }
        }

        string url;

        [WritableValue]
        [PropertyClassification(1, "Is Relative To Base", new string[]{ "URL Information" })]
        [PropertyHiddenByValue("DataNameRequired", true)]
        public bool RelativeToBaseURL { 
            get
            {
                return isRelativeToBaseURL;
            }
            set
            {
                if (isRelativeToBaseURL == value)
                    return;
                isRelativeToBaseURL = value;
                OnPropertyChanged("RelativeToBaseURL");
            }
        }

        bool isRelativeToBaseURL = false;

        /// <summary>
        /// The default window is 600 high by 800 wide. Neither Height nor Width checks the range of
        /// its value.
        /// </summary>
        private int height = 600;
        [PropertyClassification(1, "Window Height", new string[] { "Browser Window Information" })]
        [WritableValue]
        public int Height
        { 
            get
            {
                return height;
            }
            set
            {
                if (height == value)
                    return;
                height = value;
                OnPropertyChanged("Height");
            }
        }

        private int width = 800;
        [WritableValue]
        [PropertyClassification(2, "Window width", new string[]{ "Browser Window Information" })]
        public int Width 
        { 
            get
            {
                return width;
            }
            set
            {
                if (width == value)
                    return;
                width = value;
                OnPropertyChanged("Width");
            }
        }

        /// <summary>
        /// Backs IsChrome. The notice uses the property name IsChrome, not the field name.
        /// </summary>
        bool isChromeless = false;
        [WritableValue]
        [PropertyClassification(3, "Is Chromeless", new string[] { "Browser Window Information" })]
        public bool IsChrome
        {
            get
            {
                return isChromeless; 
            }
            set
            {
                if (isChromeless == value)
                    return;
                isChromeless = value;
                OnPropertyChanged("IsChrome");
            }
        }
    }
}
