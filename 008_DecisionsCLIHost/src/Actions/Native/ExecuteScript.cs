/*
 * Runs a text file of CLI commands one line at a time, as if each line had been typed at the
 * prompt. Before running, it can set the shared user context in `Utilities.Global`. It uses
 * password credentials when both `userid` and `pass` are given, or a session value when
 * `sessionid` is given instead. If neither is given, whatever context already exists is kept. The
 * lines are executed in order against a command line built from the program's internal and
 * external commands. The first failure is logged and rethrown, which stops the script, and the
 * reader is closed either way.
 */
using TorveNor;
using TorveNor.ServiceLayer.Utilities;

using Decisions.CLI.Host.Implementations;
using Decisions.CLI.UI;
using Decisions.CLI.UI.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Decisions.CLI.Host.Actions.Native
{
    class ExecuteScript : ICommand
    {
        static Log log = new Log("ExecuteScript");

        #region ICommand Members

        public string Name
        {
            get { return "executescript"; }
        }

        public string GetUsage()
        {
            return "executescript -source <scriptfile> [-userid <email>] [-pass <password>]";
        }

        public void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            // Both a missing key and a key mapped to a null `Argument` count as no source, so
            // `.Val` below is never read from null.
            if (!args.ContainsKey("source") || args["source"] == null)
                throw new Exception("scriptfile was not specified");

            String scriptFile = args["source"].Val;

            if (!File.Exists(scriptFile))
            {
                if( log.IsErrorEnabled ) log.LogError("The script file " + scriptFile + " specified was not found");
                throw new Exception("The script file " + scriptFile + " specified was not found");
            }

            // Both keys must be present for the password branch to apply. If only one of them is
            // given, the credentials are ignored and the `sessionid` branch is tried instead.
            if( args.ContainsKey("userid")  && args.ContainsKey("pass") )
            {
                var email = args["userid"].Val;
                if (String.IsNullOrEmpty(email))
                    throw new Exception("email was not specified");

                var password = args["pass"].Val;
                if (String.IsNullOrEmpty(password))
                    throw new Exception("password was not specified");

                var userContext = new PasswordCredentialsUserContext();
                userContext.UserID = email;
                userContext.Password = password;

                if (log.IsDebugEnabled) log.LogDebug("setting current user : " + email);
                // This replaces the global context for the rest of the process, so every command
                // in the script runs as this user. No login call is made here.
                Utilities.Global.UserContext = userContext;
                output.WriteLine("Current User set to '" + email + "'");
                output.WriteLine();
            }
            else if (args.ContainsKey("sessionid"))
            {
                var sessionId = args["sessionid"].Val;
                if (String.IsNullOrEmpty(sessionId))
                    throw new Exception("sessionid was not specified");

                // The session value is stored as given, with no check beyond the emptiness test
                // above.
                var sessionContext = new SessionUserContext() { SessionValue = sessionId };

                log.LogDebug("setting current user context : {0}", sessionContext);
                Utilities.Global.UserContext = sessionContext;
                output.WriteLine("Current Session User Context set to '" + sessionId + "'");
                output.WriteLine();
            }

            if (log.IsDebugEnabled) log.LogDebug("executing script file " + scriptFile);
            output.WriteLine("Executing script file " + scriptFile);
            output.WriteLine();

            var sr = new StreamReader(scriptFile);
            try
            {
                // A fresh command line is built over the concatenated command lists, so script
                // lines resolve against the same names as the interactive prompt.
                var cmdline = new CustomCommandLine(Program.InternalCommands.Concat(Program.ExternalCommands).ToArray());

                var commandString = sr.ReadLine();
                while (commandString != null)
                {
                    // Lines that `CmdLine` reports as commented are skipped entirely and are not
                    // echoed. Blank lines are echoed but not executed.
                    if (!CmdLine.IsCommented(commandString))
                    {
                        output.WriteLine(commandString);

                        if (commandString != String.Empty)
                        {
                            // Each line gets the caller's input and output, so a command that
                            // prompts or starts a pick reads from the same reader as the script
                            // host.
                            cmdline.Execute(commandString, input, output);
                            output.WriteLine();
                        }
                    }
                    commandString = sr.ReadLine();
                }
            }
            catch (Exception ex)
            {
                if( log.IsErrorEnabled ) log.LogError(ex, "error executing script file " + scriptFile);
                // Rethrowing keeps the original exception, and the lines after the failing one are
                // not run.
                throw;
            }
            finally
            {
                // Closing here releases the file both after a normal finish and after a rethrown
                // error.
                sr.Close();
            }
            
            // This is reached only when every executed line returned without throwing.
            log.LogDebug("script file '{0}' was successfully executed", scriptFile);
        }

        #endregion
    }
}
