using System.IO;

namespace Decisions.CLI.Host.Interfaces
{
    /// <summary>
    /// What the prompt hands each typed line to; Prompt is shown before the line is read.
    /// </summary>
    interface ICommandLine
    {
        string Prompt { get; }

        void Execute(string line, TextReader input, TextWriter output);
    }
}
