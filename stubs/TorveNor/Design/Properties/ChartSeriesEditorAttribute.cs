// Stand-in for the platform framework's designer attribute for the chart series editor: not the maker's code.
using System;

namespace TorveNor.Design.Properties
{
    public partial class ChartSeriesEditorAttribute : Attribute
    {
        public ChartSeriesEditorAttribute()
        {
        }

        public string ChartInfoPropertyName { get; set; }
    }
}
