/*
 * Page part that stores a data name and a list of ImageValuePair entries, each pairing a value to
 * match with image bytes chosen through a file picker limited to images. All of these are marked
 * WritableValue, and the part's setters raise change notices by property name.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;

namespace Welnotec.Components.Page.FolderData
{
    public class DynamicImage : SilverPart
    {
        [WritableValue]
        [PropertyClassification(0, "Data Name", new[] { "Data Settings" })]
        public string DataName
        {
            get { return this.dataName; }
            set
            {
                this.dataName = value;
                OnPropertyChanged("DataName");
            }
        }

        [WritableValue]
        public ImageValuePair[] ImageValuePairs
        {
            get { return this.imageValuePairs; }
            set
            {
                this.imageValuePairs = value;
                OnPropertyChanged("ImageValuePairs");
            }
        }

        private ImageValuePair[] imageValuePairs;


        /// <summary>
        /// Starts as an empty string, so the getter returns empty rather than null until a value is
        /// set; the setter accepts null.
        /// </summary>
        System.String dataName = string.Empty;
    }

    [Writable]
    public class ImageValuePair
    {
        [WritableValue]
        public string ValueToMatch { get; set; }

        [WritableValue]
        [PropertyClassification(1, "Pick Image", new[] { "Image" })]
        [FileContentPickerEditor(FileType.Image)]
        public byte[] ImageData { get; set; }
    }
}
