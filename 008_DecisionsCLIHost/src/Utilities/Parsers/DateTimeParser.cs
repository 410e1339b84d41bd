/*
 * Turns text into a DateTime with DateTime.Parse, under the current culture.
 */
using System;

namespace Decisions.CLI.Host.Utilities.Parsers
{
    class DateTimeParser : ITypeParser
    {
        public object Parse(string s)
        {
            return DateTime.Parse(s);
        }
    }
}
