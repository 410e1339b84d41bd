/*
 * Empty page part deriving from SilverPart with only a parameterless constructor.
 */
namespace Welnotec.Components.Page.DesignerFolder
{
    public class DesignerFolderViewer : Decisions.Silverlight.UI.Controls.SilverPart
    {
        public DesignerFolderViewer() { }
    }
}
