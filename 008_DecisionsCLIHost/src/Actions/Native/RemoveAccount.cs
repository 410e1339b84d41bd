/*
 * Deletes the account whose email matches -userid, using the logged-in context. A missing login or
 * an empty email throws. An email with no matching account only prints a notice and does not fail.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TorveNor.ServiceLayer.Actions.Common;
using Decisions.CLI.Host.Utilities;
using Decisions.CLI.Host.Implementations;
using Decisions.CLI.UI;
namespace Decisions.CLI.Host.Actions.Native
{
    class RemoveAccount : BaseCommand
    {
        public override string Name
        {
            get { return "RemoveAccount"; }
        }

        public override string GetUsage()
        {
            return "RemoveAccount [-userid <email>]";
        }

        public override void Execute(Dictionary<string, Argument> args, 
            System.IO.TextReader input,
            System.IO.TextWriter output)
        {
            if (Global.UserContext == null)
            {
                throw new Exception("Invalid Usercontext");
            }

           
            if (args["userid"].Val == null || String.IsNullOrEmpty(args["userid"].Val))
            {
                throw new Exception("Please Enter an EmailID for the default User");
            }
            String email = args["userid"].Val;
           
            // The account is looked up by email first because Delete takes the AccountID, not the
            // email.
            TorveNor.ServiceLayer.Services.Accounts.Account acct = 
                ApiHelper.AccountService.GetByEmail(Global.UserContext, email);

            if (acct != null)
            {
                ApiHelper.AccountService.Delete(Global.UserContext, acct.AccountID);
                output.WriteLine("Account Successfully Deleted");

            }

            else 
            {
                // A missing account is reported on the output but raises no exception, so the
                // command still completes normally.
                output.WriteLine(email + " Account Does not Exist.");
            }
            
        }
    }
}
