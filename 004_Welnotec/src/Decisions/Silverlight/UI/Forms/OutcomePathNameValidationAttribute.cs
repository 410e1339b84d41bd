/*
 * Validation rule that returns one Error issue when the value holds no usable outcome path: a
 * string or string array is reduced to its non-blank entries, and any other value, including null,
 * counts as empty.
 */
using System.Linq;

namespace Decisions.Silverlight.UI.Forms
{
    public class OutcomePathNameValidationAttribute : TorveNor.RuleAttribute
    {
        public override TorveNor.ValidationIssue[] RunRule(string name, object owningObject, object value)
        {
            string[] s = null;
            if (value is string[])
                s = (string[])value;
            else if (value is string)
                s = new[] { (string)value};
            if (s!=null)
                s=s.Where(o=>!string.IsNullOrWhiteSpace(o)).ToArray();

            // Example: {" ", ""} filters to length 0 and yields the error, while {"Approve"}
            // yields an empty issue array.
            if (s == null || s.Length==0)
                return new TorveNor.ValidationIssue[]
                {
                    new TorveNor.ValidationIssue(owningObject, "No outcome path specified.", string.Empty, TorveNor.BreakLevel.Error)
                };
            else
                return new TorveNor.ValidationIssue[0];
        }
    }
}
