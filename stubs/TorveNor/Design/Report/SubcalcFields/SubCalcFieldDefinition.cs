// Stand-in for the platform framework's calculated report field (a chart series): not the maker's code.

namespace TorveNor.Design.Report.SubcalcFields
{
    public partial class SubCalcFieldDefinition
    {
        public string OutputName { get; set; }
    }
}
