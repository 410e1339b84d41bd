/*
 * Plain exception type that takes only a message and adds nothing else.
 */
using System;

namespace Decisions.CLI.Host
{
    class CLIException : Exception
    {
        public CLIException(string message)
            : base(message)
        {}
    }
}
