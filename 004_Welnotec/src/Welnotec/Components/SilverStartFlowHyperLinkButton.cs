/*
 * Describes a hyperlink-style start-flow button whose only own setting, Text, reads and writes the
 * inherited ComponentName under an empty-string validation rule.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Components
{
    public class SilverStartFlowHyperLinkButton : BaseStartFlowButton<object>
    {
        [PropertyClassification(1, "Text", new string[] { "Common" })]
        [WritableValue]
        [TorveNor.Utilities.validation.Rules.EmptyStringRule(default(TorveNor.BreakLevel))]
        public string Text
        {
            get { return this.ComponentName; }
            set { this.ComponentName = value; }
        }
    }
}
