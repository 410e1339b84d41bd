// Stand-in for the platform framework's SubCalcFieldDefinition: not the maker's code.
namespace TorveNor.Design.Report.SubcalcFields
{
    public partial class SubCalcFieldDefinition
    {
    }
}
