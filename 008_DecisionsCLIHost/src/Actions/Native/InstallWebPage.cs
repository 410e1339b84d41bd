/*
 * Uploads a single local file to the server as a web page through the installer service. Optional
 * `userid` and `pass` arguments replace the global user context first. Otherwise an earlier
 * context is required. The file's full contents and bare name are packed into a `FileData`. Errors
 * from the service are rethrown as a new exception that includes the original message.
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
    class InstallWebPage : ICommand
    {
        /// <summary>
        /// This logger is used only when credentials are supplied as arguments.
        /// </summary>
        Log log = new Log("InstallWebPage");

        #region ICommand Members

        public string Name
        {
            get { return "installwebpage"; }
        }

        public string GetUsage()
        {
            return "installwebpage -source <webPage> [-userid <userid>] [-pass <password>]";
        }

        public void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            if (!args.ContainsKey("source") || args["source"] == null)
                throw new Exception("assembly was not specified");

            // The context changes only when both keys are present, and the change outlives this
            // command.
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

            // This is satisfied by the credentials just stored or by a context from `login`.
            if( Utilities.Global.UserContext == null)
                throw new Exception("authentication is needed. Please use 'login' command");

            String sSource = args["source"].Val;

            // The file check follows any context change, which therefore stays even if the file is
            // missing.
            if( !File.Exists(sSource) )
                throw new Exception("The file specified was not found");

            var file = new FileData();
            // Only the name is uploaded. For example, `C:\pages\Home.aspx` is sent as `Home.aspx`.
            file.FileName = Path.GetFileName(sSource);            
            file.Contents = File.ReadAllBytes( sSource );

            output.WriteLine();
            output.WriteLine("Uploading/Updating web page");
            try
            {
                // The file is sent as `InstallType.WebPage`, using the same call shape as the
                // assembly installs.
                ApiHelper.InstallerService.InstallService(Utilities.Global.UserContext, null, null, InstallType.WebPage, file);
            } catch( Exception ex ) {
                // The original error is kept as the inner exception, and its message is appended
                // after a newline.
                throw new Exception("Error uploading/updating file" + Environment.NewLine + "Error Message : " + ex.Message, ex);
            }
            output.WriteLine("File was uploaded/updated successfully.");


        }

        #endregion
    }
}
