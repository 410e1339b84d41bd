/*
 * Declares an empty part type whose behaviour comes entirely from SilverPart.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using Decisions.Silverlight.UI.Controls;

namespace Welnotec.Components.Page.FolderData
{

    public class OpenChatPart : SilverPart
    {
    }

}
