// Stand-in for the platform framework's printed image element: not the maker's code.
using TorveNor.ServiceLayer.Services.Image;

namespace TorveNor.Design.Page.Layouts
{
    public partial class ExportImage : ExportElement
    {
        public ImageInfo Image { get; set; }
        public int PixelWidth { get; set; }
        public int PixelHeight { get; set; }
    }
}
