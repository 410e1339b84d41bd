/*
 * Passes the text through unchanged, so null input stays null.
 */
namespace Decisions.CLI.Host.Utilities.Parsers
{
    class StringParser : ITypeParser
    {
        public object Parse(string s)
        {
            return s;
        }
    }
}
