// Stand-in for the platform framework's rule that a value must be set: not the maker's code.
namespace TorveNor.Utilities.validation.Rules
{
    public partial class NullRuleAttribute : RuleAttribute
    {
        public override ValidationIssue[] RunRule(string name, object owningObject, object value)
        {
            if (value != null)
                return new ValidationIssue[0];
            return new[] { new ValidationIssue(owningObject, name + " must be set", null, BreakLevel.Fatal, name) };
        }
    }
}
