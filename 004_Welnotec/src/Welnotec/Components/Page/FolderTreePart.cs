/*
 * Declares a folder tree page part that adds no settings to the SilverPart it extends.
 */
using TorveNor.Design.Properties;
using TorveNor.Design.ConfigurationStorage.Attributes;
using Decisions.Silverlight.Components.Controls.SCharts;
using Decisions.Silverlight.UI.Controls;

namespace Welnotec.Components.Page
{
    public class FolderTreePart : SilverPart
    {	
    }
}
