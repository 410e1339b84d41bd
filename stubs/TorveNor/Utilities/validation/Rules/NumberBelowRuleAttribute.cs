// Stand-in for the platform framework's rule that a number must not be above a maximum: not the
// maker's code.
using System;

namespace TorveNor.Utilities.validation.Rules
{
    public partial class NumberBelowRuleAttribute : RuleAttribute
    {
        public NumberBelowRuleAttribute(double maximum)
        {
            Maximum = maximum;
        }

        public double Maximum { get; private set; }

        public override ValidationIssue[] RunRule(string name, object owningObject, object value)
        {
            if (value == null || Convert.ToDouble(value) <= Maximum)
                return new ValidationIssue[0];
            return new[] { new ValidationIssue(owningObject, name + " must be at most " + Maximum, null, BreakLevel.Fatal, name) };
        }
    }
}
