/*
 * Turns text into a decimal with decimal.Parse, under the current culture.
 */
namespace Decisions.CLI.Host.Utilities.Parsers
{
    class DecimalParser : ITypeParser
    {
        public object Parse(string s)
        {
            return decimal.Parse(s);
        }
    }
}
