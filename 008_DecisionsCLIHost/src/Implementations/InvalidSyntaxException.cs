using System;

namespace Decisions.CLI.Host.Implementations
{
    /// <exception cref="Decisions.CLI.Host.Implementations.InvalidSyntaxException">in case if a syntax error has been found</exception>
    class InvalidSyntaxException : Exception
    {
        /// <summary>
        /// Thrown by CmdLine.Parse when the line does not begin with a command word.
        /// </summary>
        public InvalidSyntaxException()
            : base()
        {
        }

        public InvalidSyntaxException(string message)
            : base(message)
        {
        }
    }
}
