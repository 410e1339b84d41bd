/*
 * Turns text into a TimeSpan with TimeSpan.Parse, throwing on bad format.
 */
using System;

namespace Decisions.CLI.Host.Utilities.Parsers
{
    class TimeSpanParser : ITypeParser
    {
        public object Parse(string s)
        {
            return TimeSpan.Parse(s);
        }
    }
}
