/*
 * Runs one command from process arguments by joining them back into a single line for the base
 * command-line parser. A syntax error prints the usage listing instead of propagating as an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Decisions.CLI.Host.Interfaces;
using Decisions.CLI.UI.Interfaces;
using TorveNor;

namespace Decisions.CLI.Host.Implementations
{
    class ArgumentsCommandLine : CustomCommandLine
    {
        static Log log = new Log(typeof(ArgumentsCommandLine));
        public ArgumentsCommandLine(ICommand[] commands)
            : base(commands)
        { }

        public virtual void Execute(string[] args, System.IO.TextReader input, System.IO.TextWriter output)
        {
            string[] newArgs = new string[args.Length];
            args.CopyTo(newArgs, 0);

            // Any argument containing whitespace is wrapped in double quotes so it stays one token
            // after joining. For example, ["-name", "My Comp"] becomes -name "My Comp".
            System.Text.RegularExpressions.Regex nonValidChars = new System.Text.RegularExpressions.Regex(@"\s");
            for (int i = 0; i < args.Length; i++)
            {
                if (nonValidChars.Match(args[i]).Success)
                    newArgs[i] = string.Format("\"{0}\"", args[i]);
                else
                    newArgs[i] = args[i];
            }

            string line = string.Join(" ", newArgs);
            try
            {
                base.Execute(line, input, output);
            }
            catch (InvalidSyntaxException ex)
            {
                log.LogError(string.Format("invalid syntax in line '{0}'", line), ex);
                output.WriteLine("invalid syntax.");
                output.WriteLine();
                // If printing the usage fails, that error is logged and rethrown. The original
                // syntax error is then kept only in the log.
                try
                {
                    output.WriteLine(GetUsage());
                }
                catch (Exception ex1)
                {
                    log.LogError("error displaying commands usage", ex1);
                    throw;
                }

            }
        }
    }
}
