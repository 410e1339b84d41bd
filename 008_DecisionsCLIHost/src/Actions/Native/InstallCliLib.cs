/*
 * Uploads a local file to the server as a user-interface assembly through the installer service.
 * Optional `userid` and `pass` arguments replace the global user context before the upload.
 * Without them, a context set earlier (for example by `login`) is required. The whole file is read
 * into a `FileData` that carries only its bare file name. Any failure from the service is rethrown
 * with its message folded into a new exception.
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
    class InstallCliLib : ICommand
    {
        /// <summary>
        /// This logger is used only for the debug message when credentials are supplied.
        /// </summary>
        Log log = new Log("InstallCliLib");

        #region ICommand Members

        public string Name
        {
            get { return "installclilib"; }
        }

        public string GetUsage()
        {
            return "installclilib -source <assemblyPath> [-userid <userid>] [-pass <password>]";
        }

        public void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            if (!args.ContainsKey("source") || args["source"] == null)
                throw new Exception("assembly was not specified");

            // Credentials apply only when both keys are present, and they stay in effect for every
            // later command in the session.
            if (args.ContainsKey("userid") && args.ContainsKey("pass"))
            {
                String email = args["userid"].Val;
                if (string.IsNullOrEmpty(email))
                    throw new Exception("email was not specified");

                String password = args["pass"].Val;
                if (string.IsNullOrEmpty(password))
                    throw new Exception("password was not specified");

                var userContext = new PasswordCredentialsUserContext();
                userContext.UserID = email;
                userContext.Password = password;

                if (log.IsDebugEnabled) log.LogDebug("setting current user : " + email);
                Utilities.Global.UserContext = userContext;
                output.WriteLine("Current User set to '" + email + "'");
                output.WriteLine();
            }

            // This check comes after the credentials branch, so either fresh arguments or an
            // earlier login satisfy it.
            if (Utilities.Global.UserContext == null)
                throw new Exception("authentication is needed. Please use 'login' command");

            String sSource = args["source"].Val;

            // The file is checked after the context may already have been replaced, so a wrong
            // path still leaves the new user set.
            if (!File.Exists(sSource))
                throw new Exception("The file specified was not found");

            var file = new FileData();
            // Only the name travels with the upload. For example, `C:\build\Ui.dll` is sent as
            // `Ui.dll`.
            file.FileName = Path.GetFileName(sSource);
            // The entire file is held in memory as a byte array before the call.
            file.Contents = File.ReadAllBytes(sSource);

            output.WriteLine();
            output.WriteLine("Uploading/Updating cli assembly");
            try
            {
                ApiHelper.InstallerService.InstallService(Utilities.Global.UserContext, null, null, InstallType.UserInterfaceAssembly, file);
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, and its message is
                // repeated on a second line for console output.
                throw new Exception("Error uploading/updating assembly" + Environment.NewLine + "Error Message : " + ex.Message, ex);
            }
            output.WriteLine("Assembly was uploaded/updated successfully.");

        }

        #endregion
    }
}
