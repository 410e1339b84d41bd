/*
 * Runs three simple server actions from the console and defines two account-administration
 * commands. OpenFileActionHandler downloads a file through ApiHelper.CommonActionService into a
 * new temporary directory and refuses names that would land outside it. It then opens the file
 * with its associated program on a background thread, which deletes the directory after that
 * program exits. OpenUrlActionHandler passes the action's Url to UIHelper.LaunchUrl, and
 * SimpleActionHandler just invokes the action on the server. AddAccount creates an active,
 * confirmed, database-authenticated account, and AddAccountToGroup adds an existing account to a
 * named group, creating the group when none has that name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.IO;
using TorveNor;
using TorveNor.ServiceLayer.Services.Folder;
using Decisions.CLI.UI;
using Decisions.CLI.Host.Utilities;
using Decisions.CLI.Host.Interfaces;
using Decisions.CLI.Host.Implementations;
using TorveNor.ServiceLayer.Utilities;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.Data.DataTypes;

namespace Decisions.CLI.Host.Actions.Common
{
    class OpenFileActionHandler : BaseCommonAction<TorveNor.ServiceLayer.Actions.Common.OpenFileAction>
    {
        static TorveNor.Log log = new TorveNor.Log("DownloadFileActionHandler");
        
        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            // The temporary directory is created before the download is attempted. It becomes the
            // file's only parent and is the directory FileRunner deletes later.
            var path = TorveNor.FileUtilities.CreateTempDirectory().FullName;
            output.WriteLine("downloading ...");
            FileData fileToDownload = null;
            try
            {
                fileToDownload = ApiHelper.CommonActionService.ProcessDownloadFileAction(_userContext, _entityAction.ActionUniqueName, _entityId);
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                    log.LogError(null, ex, "error invoking downloadfile operation");
                throw;
            }

            // Path.GetFileName drops any directory part the server sent, so "sub/a.pdf" becomes
            // "a.pdf". A null name becomes "" and, like a name ending in a separator, is rejected
            // below.
            string fileName = Path.GetFileName(fileToDownload.FileName ?? string.Empty);
            if (string.IsNullOrEmpty(fileName))
                throw new Exception("downloaded file has no valid name");

            // Both sides are normalized with GetFullPath and stripped of trailing separators
            // before the case-insensitive comparison. A name such as ".." survives GetFileName,
            // but Combine plus GetFullPath resolves it to the parent of baseDir. That parent's
            // directory differs from baseDir, so the method throws before anything is written.
            string baseDir = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string downloadPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
            string downloadDir = (Path.GetDirectoryName(downloadPath) ?? string.Empty).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            if (!string.Equals(downloadDir, baseDir, StringComparison.OrdinalIgnoreCase))
                throw new Exception(string.Format("invalid file name '{0}'", fileToDownload.FileName));
            File.WriteAllBytes(downloadPath, fileToDownload.Contents);
            output.WriteLine("opening {0}...", fileToDownload.FileName);
            // Returns at once. The open and the clean-up run on FileRunner's own thread, so the
            // console stays usable while the file is open.
            FileRunner.Run(downloadPath);
        }

        /// <summary>
        /// Each Run starts one thread that opens the file and waits for the program. The static
        /// instances set holds the running threads, and every exit path of Start removes the
        /// current thread from it.
        /// </summary>
        private class FileRunner
        {
            readonly string filename;
            private static HashSet<Thread> instances = new HashSet<Thread>();

            public static void Run(string filename)
            {
                new FileRunner(filename);
            }

            private FileRunner(string filename)
            {
                this.filename = filename;
                Thread thread = new Thread(Start);
                thread.Start();
                instances.Add(thread);
            }
            static TorveNor.Log log = new TorveNor.Log("FileRunner");
            void Start()
            {
                Process process;
                try
                {
                    // The "open" verb asks the shell to open the file with the program registered
                    // for its type. If the process fails to start, the error is only logged and
                    // the temp directory stays.
                    process = Process.Start(new ProcessStartInfo(filename) { Verb = "open" });
                }
                catch (Exception ex)
                {
                    log.LogError(null, ex, string.Format("cannot open '{0}'", filename));
                    instances.Remove(Thread.CurrentThread);
                    return;
                }
                // Process.Start returns null when no new process is started; then there is nothing
                // to wait for and the directory is left in place. Otherwise the thread blocks
                // until the program exits and then deletes the file's whole directory, which is
                // the temporary directory from Execute.
                if (process != null)
                {
                    process.WaitForExit();
                    string dir = Path.GetDirectoryName(filename);
                    try
                    {
                        try
                        {
                            // A failed delete is logged and not rethrown, because this runs on a
                            // background thread; the finally block still removes the thread from
                            // the set.
                            FileUtilities.DirectoryDelete(dir, true);
                        }
                        catch (Exception ex)
                        {
                            log.LogError(null, ex, string.Format("cannot delete temp directory '{0}'", dir));
                        }
                    }
                    finally
                    {
                        instances.Remove(Thread.CurrentThread);
                    }
                }
                else
                {
                    instances.Remove(Thread.CurrentThread);
                }
            }
        }
    }

    class OpenUrlActionHandler : BaseCommonAction<TorveNor.ServiceLayer.Actions.Common.OpenUrlAction>
    {
        static TorveNor.Log log = new TorveNor.Log("ApproveRejectActionHandler");

        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            if (_entityAction.Url == null)
                throw new Exception("url cannot be null");

            UIHelper.LaunchUrl(_entityAction.Url, input, output);
        }
    }

    class SimpleActionHandler : BaseCommonAction<TorveNor.ServiceLayer.Actions.Common.SimpleAction>
    {
        static TorveNor.Log log = new TorveNor.Log("SimpleActionHandler");

        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            try
            {
                // The only result is success or an exception, and nothing is printed on success.
                // Failures are logged when error logging is on, then rethrown unchanged.
                ApiHelper.CommonActionService.ProcessSimpleAction(_userContext, _entityAction.ActionUniqueName, _entityId);
            }
            catch (Exception ex)
            {
                if (log.IsErrorEnabled)
                    log.LogError(null, ex, "error invoking portable action callback operation");
                throw;
            }
        }
    }
}

namespace Decisions.CLI.Host.Actions.Native
{
    class AddAccount : BaseCommand
    {
        public override string Name
        {
            get { return "AddAccount"; }
        }

        public override string GetUsage()
        {
            return "AddAccount [-userid <email>] [-pass <password>]";
        }

        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            
            // Needs a logged-in context. Both switches are required: a missing key, a null
            // Argument or an empty value throws before any service call, with no prompting.
            if (Global.UserContext == null)
                throw new Exception("userContext needed. You must login first");

            if (!args.ContainsKey("userid") || args["userid"] == null || string.IsNullOrEmpty(args["userid"].Val))
            {
                throw new Exception("Please Enter an UserName for the new User");
            }
            if (!args.ContainsKey("pass") || args["pass"] == null || string.IsNullOrEmpty(args["pass"].Val))
            {
                throw new Exception("Please Enter an Password for the new User");
            }       
           

             string userName = args["userid"].Val;
             string password=args["pass"].Val;

             // The new account can use the portal, is active and confirmed, never expires, and
             // authenticates against the database. The password is not set on the account object;
             // it goes to AddNewAccount as a separate argument.
             var acc = new TorveNor.ServiceLayer.Services.Accounts.Account();
             acc.EmailAddress = userName;
             acc.CanUsePortal = true;
             acc.IsActive = true;
             acc.NeverExpires = true;
             acc.IsConfirmed = true;
             acc.AuthenticationType = TorveNor.ServiceLayer.Services.Accounts.UserAuthenticationType.DB;

             ApiHelper.AccountService.AddNewAccount(Global.UserContext, acc, null, password);
             output.WriteLine("Account Successfully Created");
        }
    }


    class AddAccountToGroup : BaseCommand
    {
        public override string Name
        {
            get { return "AddAccountToGroup"; }
        }

        public override string GetUsage()
        {
            return "AddAccountToGroup [-userid <email>] [-group <group>]";
        }

        public override void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            if (Global.UserContext == null)
                throw new Exception("userContext needed. Invalid Credentials");

            // The group is checked before userid so that the missing-userid message can include
            // the group name.
            if (!args.ContainsKey("group") || args["group"] == null || string.IsNullOrEmpty(args["group"].Val))
            {
                throw new Exception("Please Enter a group for the new User");
            }
            if (!args.ContainsKey("userid") || args["userid"] == null || string.IsNullOrEmpty(args["userid"].Val))
            {
                throw new Exception("Please Enter an EmailId for the User to be added in the group " + args["group"].Val);
            }
            

            //get the account id
            string email = args["userid"].Val;
            string groupName = args["group"].Val;
            string groupId;
            TorveNor.ServiceLayer.Services.Groups.GroupServiceClient gs = null;

            try
            {
                gs = new TorveNor.ServiceLayer.Services.Groups.GroupServiceClient();
            }
            catch (Exception)
            {
                throw new Exception("Could not create GroupServiceClient");
            }

            //create a reference to the account we want to move the group to
            var acc = ApiHelper.AccountService.GetByEmail(Global.UserContext,email);
            // An unknown email stops the command before any group is read or created.
            if (acc == null)
            {
                throw new Exception("Incorrect EmailId. User does not exist.");
            }

            TorveNor.ServiceLayer.Services.Accounts.Group group = null;
            try
            {
                group = gs.GetByGroupName(Global.UserContext, groupName);
            }
            catch (Exception)
            {
                throw new Exception("could not create GroupService Client");
            }

            // The list starts with the ids of the groups the account already belongs to, and the
            // target group's id is appended. For an account in groups A and B joining C,
            // SetAccountGroups receives [A, B, C]. A null result from GetGroupsForAccount counts
            // as no groups.
            TorveNor.ServiceLayer.Services.Accounts.Group[] roles = gs.GetGroupsForAccount(Global.UserContext, acc.AccountID);
            List<string> list = new List<string>();
            if (roles != null)
            {
                list.AddRange(roles.Select(currentGroup => currentGroup.GroupId));
            }

            if (group != null)
            {
                list.Add(group.GroupId);
                ApiHelper.AccountService.SetAccountGroups(Global.UserContext, acc.AccountID, list.ToArray());
                output.WriteLine("Account Successfully Added to the Group");
            }
            else
            {
                // No group has that name, so one is created with only EntityName set. It is then
                // read back by name, because its id is needed for the list.
                gs.AddNewGroup(Global.UserContext, new TorveNor.ServiceLayer.Services.Accounts.Group() { EntityName = groupName });
                groupId = gs.GetByGroupName(Global.UserContext, groupName).GroupId;
                list.Add(groupId);
                ApiHelper.AccountService.SetAccountGroups(Global.UserContext, acc.AccountID, list.ToArray());
                output.WriteLine("Account Successfully Added to the Group");
            }
        }
    }

}
