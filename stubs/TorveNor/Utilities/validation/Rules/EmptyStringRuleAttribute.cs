// Stand-in for the platform framework's rule that a string must not be empty: not the maker's code.
namespace TorveNor.Utilities.validation.Rules
{
    public partial class EmptyStringRuleAttribute : RuleAttribute
    {
        public EmptyStringRuleAttribute() : this(BreakLevel.Fatal) { }

        public EmptyStringRuleAttribute(BreakLevel level) : this(null, level) { }

        public EmptyStringRuleAttribute(string message, BreakLevel level)
        {
            Message = message;
            Level = level;
        }

        public string Message { get; private set; }
        public BreakLevel Level { get; private set; }

        public override ValidationIssue[] RunRule(string name, object owningObject, object value)
        {
            if (value != null && !string.IsNullOrWhiteSpace(value.ToString()))
                return new ValidationIssue[0];
            return new[] { new ValidationIssue(owningObject, Message ?? name + " must not be empty", null, Level, name) };
        }
    }
}
