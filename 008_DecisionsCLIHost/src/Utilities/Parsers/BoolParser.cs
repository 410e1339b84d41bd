/*
 * Turns text into a bool with bool.Parse, throwing on other text.
 */
namespace Decisions.CLI.Host.Utilities.Parsers
{
    class BoolParser : ITypeParser
    {
        public object Parse(string s)
        {
            return bool.Parse(s);
        }
    }
}
