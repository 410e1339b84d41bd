/*
 * Declares the areas chart part as a ChartPart with no members of its own; its constructor only
 * runs the ChartPart constructor.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow.CoreSteps.DataManipulation;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;


namespace Welnotec.Components.Page.Charts
{
    public class AreasChartPart : ChartPart
    {
        public AreasChartPart()
            : base()
        {
        }
    }
}
