/*
 * Gauges chart part with no settings of its own: it inherits all of its members from ChartPart,
 * and its public parameterless constructor only calls the ChartPart constructor.
 */
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor;
using Welnotec.Components.EnumsAndStructures;
using Decisions.Silverlight.UI.Controls;
using Decisions.Silverlight.UI;
using Welnotec.Components;
using Welnotec.Utilities.Helpers;
using Welnotec.Components.Interfaces;

namespace Welnotec.Components.Page.Charts
{
    public class GaugesChartPart : ChartPart
    {
        public GaugesChartPart()
            : base()
        {
        }
    }
}
