/*
 * Design-time settings for an open-URL button shown as an image; it adds one persisted ImageInfo
 * property.
 */
namespace Welnotec.Components.OpenURLComponents
{
    public class SilverImageButtonOpenURL : BaseOpenURL<object>
    {
        [TorveNor.Design.ConfigurationStorage.Attributes.WritableValue]
        [TorveNor.Design.Properties.PropertyClassification(1, "Image", "Common")]
        public TorveNor.ServiceLayer.Services.Image.ImageInfo ImageInfo
        {
            get
            {
                return this.imageInfo;
            }
            set
            {
                // Null is stored as given; no default object is substituted here.
                this.imageInfo = value;
                this.OnPropertyChanged("ImageInfo");
            }
        }
        private TorveNor.ServiceLayer.Services.Image.ImageInfo imageInfo;
    }
}
