/*
 * Image folder viewer form component that declares no members of its own; the sealed class only
 * passes construction on to SilverFormComponentBase.
 */
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.ServiceLayer.Services.ContentRepository;
using TorveNor.ServiceLayer.Services.Image;

namespace Welnotec.Components.Page.ImageFolder
{
    public sealed class ImageFolderViewer : SilverFormComponentBase
    {
        public ImageFolderViewer()
            : base()
        {

        }
    }
}
