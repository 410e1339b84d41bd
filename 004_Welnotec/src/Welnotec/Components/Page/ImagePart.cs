/*
 * Page part that holds an image, set through the Image and ImageSource settings, and implements
 * IPrintExport so it can be turned into an export element. Both setters raise a change
 * notification on every assignment.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor;
using TorveNor.Design.Page.Layouts;
using TorveNor.ServiceLayer.Services.Image;
using TorveNor.Design.Page;

namespace Welnotec.Components.Page
{
    public class ImagePart : SilverPart, IPrintExport
    {
        private ImageInfo image;
        [WritableValue]
        [TorveNor.Design.Properties.PropertyClassification(2, "Image", new string[] { "Component Settings" })]
        public ImageInfo Image
        {
            get { return image; }
            set 
            {
                image = value;
                OnPropertyChanged("Image");
            }
        }

        
        
        public ExportElement Export(PrintExportContext context)
        {
            // Nothing is exported when no image is set; callers get null rather than an empty
            // element.
            if(image==null)
                return null;
            else
            {
                ExportImage exportImage = new ExportImage();

                exportImage.Image = image;
                // Both size forms come from the part's requested size. The pixel counts are cast
                // to int, so a fractional RequestedWidth such as 120.5 gives PixelWidth 120, while
                // Width and Height keep the uncast value as a pixel dimension.
                exportImage.PixelWidth = (int)RequestedWidth;
                exportImage.PixelHeight = (int)RequestedHeight;
                exportImage.Width = new ExportDimension(ExportDimensionType.Pixel, RequestedWidth);
                exportImage.Height = new ExportDimension(ExportDimensionType.Pixel, RequestedHeight);

                return exportImage;
            }
        }
        private ImageSource imageSource;
        [WritableValue]
        [PropertyClassification(0, "Image Source", new string[] { "Image" })]
        public ImageSource ImageSource
        {
            get { return imageSource; }
            set 
            {
                imageSource = value;
                OnPropertyChanged("ImageSource");
            }
        }
    }
}
