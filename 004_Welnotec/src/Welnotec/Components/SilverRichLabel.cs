/*
 * A rich text display whose StaticInput flag is hidden from the property grid but still saved.
 */
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Welnotec.Components
{
    public class SilverRichLabel : SilverRichTextDisplay
    {
        [PropertyHidden]
        [WritableValue]
        public override bool StaticInput { get; set; }
    }
}
