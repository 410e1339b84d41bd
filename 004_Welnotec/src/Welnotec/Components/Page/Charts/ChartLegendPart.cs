using System;
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.Page;
using TorveNor.Design.Page.Layouts;
using TorveNor.Design.Properties;

namespace Welnotec.Components.Page.Charts
{
    /// <summary>
    /// This class provides metadata information for the ChardData part.
    /// </summary>
    public class ChartLegendPart : SilverPart, IWritable, IPrintExport
    {
        /// <summary>
        /// Stream key the chart id is read from, so it must match the name used when parts were
        /// saved.
        /// </summary>
        private const string ChartPartStreamName = "ChartPartId"; // to support deserialization

        /// <summary>
        /// Gets or sets a chart id.
        /// </summary>
        /// <value>The chart id.</value>
        [PropertyHidden]
        public Guid ChartID { get; set; }

        private Guid chartPartId;

        /// <summary>
        /// Reads the specified stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        void IWritable.Read(ReadStream stream)
        {
            base.Read(stream);
            // Older or unlinked legends may lack the key; ChartID then keeps its default empty
            // Guid.
            if (stream.ContainsValue(ChartPartStreamName))
            {
                ChartID = stream.GetValue<Guid>(ChartPartStreamName);
                chartPartId = ChartID;
            }
        }

        /// <summary>
        /// Writes the chart id under the key Read looks up.
        /// </summary>
        void IWritable.Save(WriteStream stream)
        {
            base.Save(stream);
            stream.Add(ChartPartStreamName, ChartID);
        }

        /// <summary>
        /// The legend exports only the id of its chart, so the printed legend is tied to that
        /// chart's export.
        /// </summary>
        public ExportElement Export(PrintExportContext context)
        {
            return new ExportChartLegend { ChartPartId = ChartID.ToString() };
        }
    }
}
