/*
 * Uploads a local file to the server as a web assembly through the installer service. If `userid`
 * and `pass` are supplied, they overwrite the global user context before the upload. Otherwise the
 * command depends on a context from an earlier command. The file becomes a `FileData` holding its
 * bytes and bare name. A service failure is rethrown with a header line plus the original message.
 */
using TorveNor.Data.DataTypes;
using TorveNor.ServiceLayer.Services.ServiceManagement;
using TorveNor;
using TorveNor.ServiceLayer.Utilities;
using Decisions.CLI.Host.Utilities;
using Decisions.CLI.UI;
using Decisions.CLI.UI.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;

namespace Decisions.CLI.Host.Actions.Native
{
    class InstallWebLib : ICommand
    {
        /// <summary>
        /// This logger is only used for the debug message in the credentials branch.
        /// </summary>
        Log log = new Log("InstallWebLib");

        #region ICommand Members

        public string Name
        {
            get { return "installweblib"; }
        }

        public string GetUsage()
        {
            return "installweblib -source <assemblyPath> [-userid <userid>] [-pass <password>]";
        }

        public void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            if (!args.ContainsKey("source") || args["source"] == null)
                throw new Exception("assembly was not specified");

            // Credentials take effect only as a pair, and they persist for the commands that
            // follow.
            if( args.ContainsKey("userid")  && args.ContainsKey("pass") )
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

            // This runs after the optional credentials, so it passes if either source has provided
            // a context.
            if( Utilities.Global.UserContext == null)
                throw new Exception("authentication is needed. Please use 'login' command");

            String sSource = args["source"].Val;

            // A bad path stops the command here, after any context change has already been
            // applied.
            if( !File.Exists(sSource) )
                throw new Exception("The file specified was not found");

            var file = new FileData();
            // The folder part is stripped. For example, `E:\site\bin\Web.dll` is sent as
            // `Web.dll`.
            file.FileName = Path.GetFileName(sSource);
            file.Contents = File.ReadAllBytes(sSource);

            output.WriteLine();
            output.WriteLine("Uploading/Updating web assembly");
            try
            {
                // Apart from the messages, `InstallType.WebAssembly` is what sets this command
                // apart from the other install commands.
                ApiHelper.InstallerService.InstallService(Utilities.Global.UserContext, null, null, InstallType.WebAssembly, file);
            } catch( Exception ex ) {
                // The cause is kept as the inner exception, and its message is shown on its own
                // line.
                throw new Exception("Error uploading/updating assembly" + Environment.NewLine + "Error Message : " + ex.Message, ex);
            }
            output.WriteLine("Assembly was uploaded/updated successfully.");

        }

        #endregion
    }
}
