using System;
using System.Collections.Generic;
using System.IO;

using Decisions.CLI.Host.Utilities;
using Decisions.CLI.Host.Interfaces;
using Decisions.CLI.Host.Implementations;
using Decisions.CLI.UI;

using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Utilities;
using TorveNor;

namespace Decisions.CLI.Host.Actions.Native
{
    class LoginCommand : BaseCommand
    {
        private static Log log = new Log("LoginCommand");

        #region ICommand Members

        public override string Name
        {
            get { return "login"; }
        }

        public override string GetUsage()
        {
            return "login [-userid <email>] [-pass <password>]";
        }

        /// <summary>
        /// Each value missing from the arguments is prompted for; an empty value from either source
        /// is rejected.
        /// </summary>
        public override void Execute(Dictionary<String, Argument> args, TextReader input, TextWriter output)
        {
            String email;
            if( args.ContainsKey("userid") )
                email = args["userid"].Val;
            else
                email = UIHelper.AskForString("userid", input, output);            

            if (String.IsNullOrEmpty(email))
                throw new Exception("email was not specified");

            String password;
            if (args.ContainsKey("pass"))
                password = args["pass"].Val;
            else
                password = UIHelper.AskForString("password", input, output);            

            if (String.IsNullOrEmpty(password))
                throw new Exception("password was not specified");

            var userContext = new PasswordCredentialsUserContext();
            userContext.UserID = email;
            userContext.Password = password;

            try
            {
                // A failed login throws only when no user was logged in before; otherwise it is
                // logged and the previous context is kept.
                ApiHelper.AccountService.LoginUser(userContext);
            } catch( Exception ex )
            {
                if (log.IsErrorEnabled) log.LogError(ex, "error logging in");
                if (Global.UserContext == null)
                {
                    throw new Exception("error logging in", ex);
                }
                return;
            }

            // Runs only after a successful login, so the verified credentials replace the context.
            Utilities.Global.UserContext = userContext;

            // For now we are ignoring whether it is called cond. or actual login, so we will always replace user

            output.WriteLine();
            output.WriteLine("Welcome [{0}]!", email);
            output.WriteLine();

        }
        #endregion
    }
}
