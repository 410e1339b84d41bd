/*
 * Runs ValidationEngine on a wizard next button and on a custom form rule and compares the issues
 * it reports, in order, as text. Describe turns each issue into one line, so a single assertion
 * checks level, reason and referenced property together.
 */
using System.Linq;
using Decisions.Silverlight.UI.Forms;
using TorveNor;
using TorveNor.Design.Flow.Mapping;
using Welnotec.Components;
using Xunit;

namespace Welnotec.Tests
{
    public class ValidationTests
    {
        private static string Describe(ValidationIssue issue)
        {
            // An issue with no referenced property prints empty brackets, as in the first expected
            // line below.
            return $"{issue.Level}: {issue.Reason} ({issue.ReferenceProperty})";
        }

        [Fact]
        public void ValidationReportsRuleAndSourceIssues()
        {
            // A wizard next button with no outcome name: the outcome rule and the done text rule.
            var issues = ValidationEngine.RunRulesOnObject(new SilverWizardNextButton { NextCaption = "Next" });
            Assert.Equal(new[] { "Error: No outcome path specified. ()", "Error: DoneText must not be empty (DoneText)" }, issues.Select(Describe));

            var money = new DecisionsNativeType { FullName = "System.Decimal" };
            // Amount is fed three times: "total" clashes on type, while "same" matches, because a
            // separate type object with the same FullName counts as the same type. "limit" has no
            // form input name.
            var rule = new FormCustomRule
            {
                RuleName = "Limit",
                RuleId = "r1",
                Inputs = new[]
                {
                    new FormCustomRuleInput { InputType = FormCustomRuleInputType.InputData, FormInputName = "Amount", IName = "amount", IType = money },
                    new FormCustomRuleInput { InputType = FormCustomRuleInputType.InputData, FormInputName = "Amount", IName = "total", IType = new DecisionsNativeType { FullName = "System.String" } },
                    new FormCustomRuleInput { InputType = FormCustomRuleInputType.InputData, FormInputName = "Amount", IName = "same", IType = new DecisionsNativeType { FullName = "System.Decimal" } },
                    new FormCustomRuleInput { InputType = FormCustomRuleInputType.InputData, IName = "limit", IType = money },
                }
            };
            Assert.Equal(new[]
            {
                "Breaking: Input has declared data that is of different type but same name as other inputs: total (Inputs)",
                "Breaking: Input Not Valid: limit (Inputs)"
            }, ValidationEngine.RunRulesOnObject(rule).Select(Describe));

            // Keeping only the first input removes both issues, so IsValid must then hold.
            rule.Inputs = rule.Inputs.Take(1).ToArray();
            Assert.True(ValidationEngine.IsValid(rule));
        }
    }
}
