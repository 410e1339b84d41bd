/*
 * A previous-button variant with one image setting. The setter stores the ImageInfo without checks
 * and raises "ImageInfo" on every assignment.
 */
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.Image;

namespace Welnotec.Components
{
    public sealed class SilverImagePreviousButton : BasePreviousButton<object>
    {
        #region Parameters
        private ImageInfo imageInfo;
        #endregion

        #region Properties
        [WritableValue]
        [PropertyClassification(1, "Image", new string[] { "Common" })]
        public ImageInfo ImageInfo
        {
            get { return imageInfo; }
            set
            {
                imageInfo = value;
                OnPropertyChanged("ImageInfo");
            }
        }
        #endregion

    }
}
