/*
 * Describes an image start-flow button that keeps raw image bytes in Image and raises a change
 * notification on each assignment; null is stored as given.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Components
{
    public class SilverStartFlowImageButton : BaseStartFlowButton<object>
    {
        private byte[] image;

        [PropertyClassification(1, "Image", new string[] { "Common" })]
        [WritableValue]
        public byte[] Image
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
                this.OnPropertyChanged("Image");
            }
        }
    }
}
