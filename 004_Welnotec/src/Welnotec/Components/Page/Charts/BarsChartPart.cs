/*
 * Bars chart part: a ChartPart subclass whose constructor only calls the base constructor and adds
 * nothing else.
 */
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor;

namespace Welnotec.Components.Page.Charts
{
    public class BarsChartPart:ChartPart
    {
        public BarsChartPart()
            : base()
        {
        }
    }
}
