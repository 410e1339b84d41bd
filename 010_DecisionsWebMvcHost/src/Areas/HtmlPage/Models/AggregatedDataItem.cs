/*
 * Holds one labelled value for the chart data built by ChartSource, optionally tied to the
 * IntersectionData cell it came from and to that cell's format. Only the value can change after
 * construction, and changing it raises PropertyChanged for "Value".
 */
using System.ComponentModel;
using TorveNor.Design.Report.Matrix;
using Decisions.Silverlight.UI.Utilities;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
	[EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class AggregatedDataItem : INotifyPropertyChanged
    {
        public IntersectionData Intersection { get; private set; }
        public string Label { get; private set; }
        public object Value { get; private set; }
        public bool Navigable { get; private set; }
        public string Format { get; private set; }
		public DesignerColor Color { get; set; }
        public bool UseCustomColor { get; set; }

		public AggregatedDataItem(string label, object value, bool navigable)
		{
			Label = label;
			Value = value;
            Navigable = navigable;
        }
		public AggregatedDataItem(IntersectionData intersection, string label, object value, string format, bool navigable) : this(label, value, navigable)
			{
				Intersection = intersection;
				Format = format;
			}

			internal void UpdateValue(object newValue)
		{
			// Value is typed object, so this compares references: a newly boxed number equal to
			// the old one still counts as a change and raises the event.
			if (Value == newValue) return;

			Value = newValue;

			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs("Value"));
		}

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
