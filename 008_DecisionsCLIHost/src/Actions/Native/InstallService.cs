/*
 * Installs or updates services on the server from a local assembly file, passing
 * `InstallType.Service` to the installer service. The command can set a new global password
 * context from `userid` and `pass` before acting. If it does not, it relies on one set earlier. It
 * reads the whole file into a `FileData` named by the file's bare name. Failures from the service
 * come back as a new exception that quotes the original message.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Decisions.CLI.UI.Interfaces;
using Decisions.CLI.UI;

using TorveNor.ServiceLayer.Services.ServiceManagement;
using TorveNor.Data.DataTypes;
using TorveNor.ServiceLayer;
using TorveNor;
using TorveNor.ServiceLayer.Utilities;
using Decisions.CLI.Host.Utilities;

namespace Decisions.CLI.Host.Actions.Native
{
    class InstallService : ICommand
    {
        /// <summary>
        /// This logger only records the debug line when credentials are given here.
        /// </summary>
        Log log = new Log("InstallService");

        #region ICommand Members

        public string Name
        {
            get { return "installservice"; }
        }

        public string GetUsage()
        {
            return "installservice -source <assemblyPath> [-userid <userid>] [-pass <password>]";
        }

        public void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            if (!args.ContainsKey("source") || args["source"] == null)
                throw new Exception("assembly was not specified");

            // Both arguments must exist for the context to be replaced. The replacement then lasts
            // beyond this command.
            if ( args.ContainsKey("userid")  && args.ContainsKey("pass") )
            {
                String email = args["userid"].Val;
                if (String.IsNullOrEmpty(email))
                    throw new Exception("email was not specified");

                String password = args["pass"].Val;
                if (String.IsNullOrEmpty(password))
                    throw new Exception("password was not specified");

                var userContext = new PasswordCredentialsUserContext();
                userContext.UserID = email;
                userContext.Password = password;

                if (log.IsDebugEnabled) log.LogDebug("setting current user : " + email);
                Utilities.Global.UserContext = userContext;
                output.WriteLine("Current User set to '" + email + "'");
                output.WriteLine();
            }

            // This fails only when neither this command nor an earlier one has set a context.
            if (Utilities.Global.UserContext == null)
                throw new Exception("authentication is needed. Please use 'login' command");

            String sSource = args["source"].Val;

            // This existence check runs after any context change, so that change is kept even if
            // the path is wrong.
            if( !File.Exists(sSource) )
                throw new Exception("The file specified was not found");

            var file = new FileData();
            // Only the file name is sent. For example, `/tmp/bin/Svc.dll` becomes `Svc.dll`.
            file.FileName = Path.GetFileName(sSource);            
            // The assembly is read whole into memory, so its size is limited by available memory.
            file.Contents = File.ReadAllBytes(sSource);

            output.WriteLine();
            output.WriteLine("Installing/Updating services from assembly");
            try { 
                ApiHelper.InstallerService.InstallService(Utilities.Global.UserContext, null, null, InstallType.Service, file);
            } catch(Exception ex ) {
                // The wrapper adds a headline and the cause's message, and keeps the cause as the
                // inner exception.
                throw new Exception("Error installing/updating services." + Environment.NewLine + "Error Message : " + ex.Message, ex);
            }
            output.WriteLine("Services was installed/updated successfully.");


        }

        #endregion
    }
}
