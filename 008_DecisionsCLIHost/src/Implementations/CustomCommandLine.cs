/*
 * Parses one input line into a command name and arguments, then runs the first command whose name
 * matches, ignoring case. It searches this line's own commands first, then the global action
 * commands and the entity action commands held by Global. "help", "?" and "h" print usage for that
 * same combined list instead of running a command. Subclasses supply their own command array and
 * prompt, and can handle some lines themselves before passing the rest to this parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Decisions.CLI.UI;
using System.IO;
using Decisions.CLI.UI.Interfaces;
using TorveNor;
using Decisions.CLI.Host.Utilities;
using Decisions.CLI.Host.Interfaces;

namespace Decisions.CLI.Host.Implementations
{
    class CustomCommandLine : ICommandLine
    {
        /// <summary>
        /// Protected and writable so that a subclass can replace the array after the base
        /// constructor runs.
        /// </summary>
        protected ICommand[] commands;
        private static Log log = new Log("CustomCommandLine");

        public CustomCommandLine(ICommand[] commands)
        {
            if (commands == null) throw new ArgumentNullException("commands");
            
            this.commands = commands;
        }

        public virtual string Prompt
        {
            get { return "cmd"; }
        }

        public virtual void Execute(string line, TextReader input, TextWriter output)
        {
            if (line == null) throw new ArgumentNullException("line");
            if (input == null) throw new ArgumentNullException("input");
            if (output == null) throw new ArgumentNullException("output");

            if(log.IsDebugEnabled) log.LogDebug(null,"parsing line : " + line);
            CmdLine cmdline = null;
            try
            {
                cmdline = CmdLine.Parse(line);
                if (cmdline == null)
                {
                    log.LogError((object)null,"CmdLine.Parse returned null");
                    throw new Exception("parsed cmdline is null");
                }
                // A commented line is detected by reference equality with CmdLine.CommentedLine
                // and is ignored.
                if (cmdline == CmdLine.CommentedLine)
                    return;
            }
            catch (InvalidSyntaxException)
            {
                // Syntax errors pass through unchanged so that callers can catch them by type.
                // Every other parse failure is logged and wrapped.
                throw;
            }
            catch (Exception e)
            {
                if (log.IsErrorEnabled) log.LogError(null,e, "error parsing line");
                throw new Exception("error parsing line",e);
            }

            Dictionary<string, Argument> arguments = new Dictionary<string,Argument>();
            foreach (Argument item in cmdline.Args)
            {
                // Keys are lower-cased, so "Name" and "name" on one line count as duplicates and
                // throw.
                if (arguments.ContainsKey(item.Name.ToLower()))
                {
                    if (log.IsErrorEnabled) log.LogError((object)null,"argument " + item.Name + " was passed more than one time");
                    throw new Exception("argument " + item.Name + " was passed more than one time");
                }
                arguments.Add(item.Name.ToLower(), item);
            }

            // Help is checked after arguments are collected, so a duplicate argument fails even on
            // a help line.
            if (NeedsHelp(cmdline))
            {
                output.WriteLine(GetUsage());
                return;
            }

            bool found = false;
            // The loop stops at the first match, so a local command hides a global or entity
            // command with the same name.
            foreach (ICommand cli in GetAllCommands())
            {
                if (cmdline.Command.ToLower() == cli.Name.ToLower())
                {
                    cli.Execute(arguments, input, output);
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                output.WriteLine();
                output.WriteLine("Command is not valid. Type in help to see a list of commands and its usage.");
            } 
         }

        private Argument ParseArgs(string[] args)
        {
            if (args.Length == 0)
                return null;
            else if (args.Length == 1)
            {
                return new Argument(args[0], "");
            }
            else
            {
                return new Argument(args[0], string.Join(" ", args, 1, args.Length - 1));
            }
        }

        protected IEnumerable<ICommand> GetAllCommands()
        {
            // A null global list is treated as empty.
            return (commands ?? new ICommand[0]).Concat(Decisions.CLI.Host.Utilities.Global.GlobalActionsCommands ?? new ICommand[0])
                .Concat(Decisions.CLI.Host.Utilities.Global.EntityActionsCommands ?? new ICommand[0]);
        }

        private bool NeedsHelp(CmdLine cmdline)
        {
            string cmd = cmdline.Command.ToLower();
            if (cmd.Equals("help") || cmd.Equals("?") || cmd.Equals("h"))
                return true;

            return false;
        }

        protected string GetUsage()
        {
            StringBuilder sb = new StringBuilder();
            GetCommandsUsage(sb, GetAllCommands());
            return sb.ToString();
        }

        private void GetCommandsUsage(StringBuilder sb,IEnumerable<ICommand> commands)
        {
            foreach (ICommand item in commands)
            {
                // Example: a command named "add" whose usage is "add" produces
                // "\t-add\n\t\tadd\n\n".
                sb.Append("\t-").Append(item.Name).Append("\n");
                try
                {
                    sb.Append("\t\t").Append(item.GetUsage()).Append("\n\n");
                }
                catch (Exception e)
                {
                    if (log.IsErrorEnabled) log.LogError(null,e, "error getting command usage for command " + item.Name);
                    throw new Exception("error getting command usage for command " + item.Name, e);
                }
            }
        }
    }
}
