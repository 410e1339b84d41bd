using System.Collections.Generic;
using System.IO;

namespace Decisions.CLI.UI.Interfaces
{
    /// <summary>
    /// A command of the prompt: its name, its usage line for help, and its run with the arguments
    /// keyed by their lower-case names.
    /// </summary>
    public interface ICommand
    {
        string Name { get; }

        string GetUsage();

        void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output);
    }
}
