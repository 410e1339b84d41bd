/*
 * Bullets chart part that declares no members beyond a constructor, which only runs the ChartPart
 * constructor.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow.CoreSteps.DataManipulation;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;


namespace Welnotec.Components.Page.Charts
{
    public class BulletsChartPart:ChartPart
    {
        public BulletsChartPart()
            : base()
        {
        }
    }
}
