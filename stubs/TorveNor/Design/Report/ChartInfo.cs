// Stand-in for the platform framework's chart definition of a report: not the maker's code.
using TorveNor.Design.Report.SubcalcFields;

namespace TorveNor.Design.Report
{
    public partial class ChartInfo
    {
        public SubCalcFieldDefinition[] AvailableSeries { get; set; }
        public SubCalcFieldDefinition[] FieldsDefinition { get; set; }
        public bool UseMatrixAsSource { get; set; }
    }
}
