/*
 * Abstract base for console commands: it implements ICommand with every member abstract, so each
 * subclass supplies its own name, usage text and Execute.
 */
using System.Collections.Generic;
using System.IO;
using TorveNor;
using TorveNor.ServiceLayer.Services.Folder;
using Decisions.CLI.UI;
using Decisions.CLI.UI.Interfaces;
using Decisions.CLI.Host.Utilities;


namespace Decisions.CLI.Host.Implementations
{
    abstract class BaseCommand : ICommand
    {
        public abstract string Name { get; }

        public abstract string GetUsage();

        public abstract void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output);
    }
}
