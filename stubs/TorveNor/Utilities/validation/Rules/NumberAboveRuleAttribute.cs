// Stand-in for the platform framework's rule that a number must not be below a minimum: not the
// maker's code.
using System;

namespace TorveNor.Utilities.validation.Rules
{
    public partial class NumberAboveRuleAttribute : RuleAttribute
    {
        public NumberAboveRuleAttribute(double minimum)
        {
            Minimum = minimum;
        }

        public double Minimum { get; private set; }

        public override ValidationIssue[] RunRule(string name, object owningObject, object value)
        {
            if (value == null || Convert.ToDouble(value) >= Minimum)
                return new ValidationIssue[0];
            return new[] { new ValidationIssue(owningObject, name + " must be at least " + Minimum, null, BreakLevel.Fatal, name) };
        }
    }
}
