/*
 * Turns text into an int with int.Parse, throwing on overflow too.
 */
namespace Decisions.CLI.Host.Utilities.Parsers
{
    class IntParser : ITypeParser
    {
        public object Parse(string s)
        {
            return int.Parse(s);
        }
    }
}
