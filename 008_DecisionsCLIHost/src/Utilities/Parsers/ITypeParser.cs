/*
 * Declares a contract that converts a string into an object whose type each implementation
 * chooses.
 */
namespace Decisions.CLI.Host.Utilities.Parsers
{
    interface ITypeParser
    {
        object Parse(string s);
    }
}
