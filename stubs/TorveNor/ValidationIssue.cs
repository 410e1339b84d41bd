// Stand-in for the platform framework's validation issue: not the maker's code. Holds what a rule
// or a validation source reports about an object.
namespace TorveNor
{
    public partial class ValidationIssue
    {
        public ValidationIssue() { }

        public ValidationIssue(object source, string reason, string details = null, BreakLevel level = BreakLevel.Fatal,
            string targetModelPropertyName = null)
        {
            Source = source;
            Reason = reason;
            Details = details;
            Level = level;
            ReferenceProperty = targetModelPropertyName;
        }

        public object Source { get; set; }
        public string Reason { get; set; }
        public string Details { get; set; }
        public BreakLevel Level { get; set; }
        /// <summary>The property of the source that the issue is about.</summary>
        public string ReferenceProperty { get; set; }
    }
}
