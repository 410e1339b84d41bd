// Stand-in for the platform framework's validation engine: not the maker's code. Runs the rule
// attributes on an object's public properties, then asks the object itself when it is a
// validation source.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TorveNor
{
    public static partial class ValidationEngine
    {
        public static ValidationIssue[] RunRulesOnObject(object target)
        {
            var issues = new List<ValidationIssue>();
            if (target == null)
                return issues.ToArray();
            foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var rules = (RuleAttribute[])System.Attribute.GetCustomAttributes(property, typeof(RuleAttribute), true);
                if (rules.Length == 0 || !property.CanRead || property.GetIndexParameters().Length > 0)
                    continue;
                object value = property.GetValue(target, null);
                foreach (RuleAttribute rule in rules)
                    issues.AddRange(rule.RunRule(property.Name, target, value) ?? new ValidationIssue[0]);
            }
            var source = target as IValidationSource;
            if (source != null)
                issues.AddRange(source.GetValidationIssues() ?? new ValidationIssue[0]);
            return issues.Where(i => i != null).ToArray();
        }

        public static bool IsValid(object target)
        {
            return RunRulesOnObject(target).Length == 0;
        }
    }
}
