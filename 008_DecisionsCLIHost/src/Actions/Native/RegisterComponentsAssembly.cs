/*
 * Loads an assembly file and lets SilverlightComponentsParser find the components in it. Each
 * component then registers itself, using the console's input and output. Before parsing, the
 * command can replace Global.UserContext: -userid with -pass sets a password context, or else
 * -sessionid sets a session context. With neither, the current context is kept. The new context
 * stays global, so later commands also run under it. -source must name an existing file and
 * -shmdir must be present, or the command throws.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Decisions.CLI.UI.Interfaces;
using TorveNor;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.ServiceLayer;
using Decisions.CLI.Host.Utilities;
using Decisions.CLI.UI;

namespace Decisions.CLI.Host.Actions.Native
{
    class RegisterComponentsAssembly : ICommand
    {
        static Log log = new Log("ExecuteScript");

        #region ICommand Members

        public string Name
        {
            get { return "registercomponentsassembly"; }
        }

        public string GetUsage()
        {
            return "registercomponentsassembly -source <assembly> -shmdir <path> [-userid <email>] [-pass <password>]";
        }

        public void Execute(Dictionary<string, Argument> args, System.IO.TextReader input, System.IO.TextWriter output)
        {
            if (!args.ContainsKey("source") || args["source"] == null)
                throw new Exception("scriptfile was not specified");

            string assemblyPath = args["source"].Val;
            if (!File.Exists(assemblyPath))
            {
                log.LogError("The assembly " + assemblyPath + " specified was not found");
                throw new Exception("The assembly " + assemblyPath + " specified was not found");
            }

            // Credentials win: when -userid and -pass are both given, -sessionid is not read. The
            // -userid value goes into UserID unchanged.
            if (args.ContainsKey("userid") && args.ContainsKey("pass"))
            {
                string userGuid = args["userid"].Val;
                if (string.IsNullOrEmpty(userGuid))
                    throw new Exception("email was not specified");

                string password = args["pass"].Val;
                if (string.IsNullOrEmpty(password))
                    throw new Exception("password was not specified");

                PasswordCredentialsUserContext userContext = new PasswordCredentialsUserContext();
                userContext.UserID = userGuid;
                userContext.Password = password;
                if (log.IsDebugEnabled)
                    log.LogDebug("setting current user : " + userGuid);
                Global.UserContext = userContext;
                output.WriteLine("Current User set to '" + userGuid + "'");
                output.WriteLine();
            }
            else if (args.ContainsKey("sessionid"))
            {
                string sessionid = args["sessionid"].Val;
                if (string.IsNullOrEmpty(sessionid))
                    throw new Exception("sessionid was not specified");

                SessionUserContext sessionContext = new SessionUserContext()
                {
                     SessionValue = sessionid
                };
                log.LogDebug("setting current user context : {0}", sessionContext);
                Global.UserContext = sessionContext;
                output.WriteLine("Current Session User Context set to '" + sessionid + "'");
                output.WriteLine();
            }

            // This check runs after the user context is set. A call without -shmdir therefore
            // still leaves the new context in Global.UserContext.
            if (!args.ContainsKey("shmdir"))
            {
                log.LogError("shmdir parameter was not passed in");
                throw new Exception("shmdir parameter was not passed in");
            }

            string shmDir = args["shmdir"].Val;

            SilverlightComponentsParser parser = new SilverlightComponentsParser(assemblyPath, shmDir);

            log.LogDebug("loading silverlight assembly '{0}'", assemblyPath);
            parser.Load();

            log.LogDebug("parsing silverlight assembly '{0}'", assemblyPath);
            AutoRegisterComponent[] comps = parser.Parse();

            // Components are registered one at a time in the order Parse returns them. Nothing
            // here catches errors, so an exception from one Register call stops all the ones after
            // it.
            foreach (AutoRegisterComponent comp in comps)
            {
                log.LogDebug("registering component '{0}'", comp.Name);
                comp.Register(input, output);
            }
        }

        #endregion
    }
}
