/*
 * Sets the portal's default email address to the -useremail value through the portal settings
 * service, using the logged-in context held in Global.UserContext. A prior login is needed;
 * without it, or with an empty email, the command throws before any service call is made.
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
    class AddPortalSetting : BaseCommand
    {
        public override string Name
        {
            get { return "AddPortalSetting"; }
        }

        public override string GetUsage()
        {
            return "AddPortalSetting [-useremail <email>]";
        }
        
        public override void Execute(Dictionary<string, Argument> args, 
            System.IO.TextReader input,
            System.IO.TextWriter output)
        {
            if (Global.UserContext == null)
                throw new Exception("userContext needed. You must login first");

        
             if (args["useremail"] == null || String.IsNullOrEmpty(args["useremail"].Val))
                throw new Exception("Please Enter an UserEmail for the new User");

             // The value is passed on exactly as typed; no email format check happens here.
             ApiHelper.PortalSettingsService.SetDefaultEmailAddress(Global.UserContext, args["useremail"].Val);
             output.WriteLine("Portal Settings Successfully");
           
            
        }
    }
}
