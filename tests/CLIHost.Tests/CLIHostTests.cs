/*
 * Exercises the CLI host end to end: each test feeds commands through the fixture's Run (standard
 * input text, plus optional command-line arguments) or RunScript, then checks the exit code in
 * Item1 and the printed output in Item2. The tests then read the stored tables back by name
 * through Table to confirm what the commands wrote: installed files, accounts, groups,
 * credentials, portal settings, folders, component elements and entity-action answers. TestCommand
 * lives in this test assembly so that installclilib can install the assembly and a later start can
 * run its command. The expected output rests on data present before any command runs, such as the
 * Designers folder, Order Form, Approval Flow and entities e1 and e2.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Decisions.CLI.UI;
using Decisions.CLI.UI.Interfaces;
using TorveNor.Data.ORMapper;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Services.Portal;
using TorveNor.ServiceLayer.Services.ServiceManagement;
using TorveNor.StandIn;
using Xunit;

namespace CLIHost.Tests
{
    /// <summary>An external command, for installclilib to bring in.</summary>
    public class TestCommand : ICommand
    {
        /// <summary>
        /// The word a user types to run this command once the assembly holding it has been
        /// installed with installclilib.
        /// </summary>
        public string Name { get { return "testcommand"; } }

        public string GetUsage() { return "testcommand"; }

        /// <summary>
        /// Ignores its arguments and input and prints a fixed line that the install test looks for,
        /// to prove the command came from the installed assembly.
        /// </summary>
        public void Execute(Dictionary<string, Argument> args, TextReader input, TextWriter output)
        {
            output.WriteLine("external command ran");
        }
    }

    public class CLIHostTests : CliFixture
    {
        /// <summary>
        /// Admin holds the login arguments, so this line signs in at the start of interactive
        /// input; Admin is also appended to one-shot commands that take credentials.
        /// </summary>
        private const string Login = "login " + Admin + "\n";

        [Fact]
        public void Start_OneShotCommandsGiveExitCodesAndNoArgumentsGivesThePrompt()
        {
            // Empty input with the argument "help" runs one command and exits with 0; that run
            // must also leave ClientSettings.xml under the fixture's Home folder.
            var help = Run("", "help");
            Assert.Equal(0, help.Item1);
            Assert.Contains("registercomponentsassembly -source <assembly>", help.Item2);
            Assert.True(File.Exists(Path.Combine(Home, ".local", "share", "DecisionsCLIHost", "ClientSettings.xml")));

            // A one-shot command that fails exits with 1 rather than 0.
            var wrongPassword = Run("", "login -userid admin@example.com -pass wrong");
            Assert.Equal(1, wrongPassword.Item1);
            Assert.Contains("error logging in", wrongPassword.Item2);

            // With no arguments the host shows the "cmd>" prompt and reads commands. An unknown
            // command and a repeated argument each print an error, but the session goes on and
            // still exits with 0.
            var interactive = Run(Login + "nosuch\nlogin -userid a -userid b\n");
            Assert.Equal(0, interactive.Item1);
            Assert.StartsWith("cmd>", interactive.Item2);
            Assert.Contains("Welcome [admin@example.com]!", interactive.Item2);
            Assert.Contains("Command is not valid", interactive.Item2);
            Assert.Contains("Error: argument userid was passed more than one time", interactive.Item2);
        }

        [Fact]
        public void Install_EachCommandStoresTheFileUnderItsInstallType()
        {
            // A copy of this test assembly, so the installed CLI library really contains
            // TestCommand.
            string source = Path.Combine(root, "lib.dll");
            File.Copy(typeof(TestCommand).Assembly.Location, source);
            // Four install commands in one script, each given the same lib.dll, must leave four
            // rows that differ only in install type.
            var result = RunScript(string.Join("\n", new[] { "installservice", "installweblib", "installsllib", "installclilib" }.Select(c => c + " -source \"" + source + "\"")));
            Assert.Equal(0, result.Item1);

            // one-shot, with a path holding a space that the shell split apart
            string page = Path.Combine(root, "my page.html");
            File.WriteAllText(page, "<html/>");
            // The quoted path is split by the shell at its space; the stored name "my page.html"
            // shows the host joined it back together.
            Assert.Equal(0, Run("", "installwebpage -source \"" + page + "\" " + Admin).Item1);

            // The rows are turned into "type:name" pairs and both sides are sorted, so the order
            // the rows were stored in does not matter. The expected list has five pairs: four from
            // the script and one from the web page.
            var installed = Table<InstalledFile>("installedfiles").Select(f => f.InstallType + ":" + f.FileName).OrderBy(s => s);
            Assert.Equal(new[] { "Service:lib.dll", "SilverlightAssembly:lib.dll", "UserInterfaceAssembly:lib.dll", "WebAssembly:lib.dll", "WebPage:my page.html" }.OrderBy(s => s), installed);

            // Wrong credentials given on the command line make the install fail with exit code 1.
            var wrongPassword = Run("", "installservice -source \"" + source + "\" -userid admin@example.com -pass wrong");
            Assert.Equal(1, wrongPassword.Item1);

            // the installed CLI assembly gives its commands to the next start
            Assert.Contains("external command ran", Run("", "testcommand").Item2);
        }

        [Fact]
        public void Accounts_AddToGroupsLoginChangePasswordAndRemove()
        {
            // Adds ann, puts her in two groups, signs in as her and changes her own password; none
            // of these steps may print "Error".
            var added = Run(Login + "AddAccount -userid ann@example.com -pass pw1\n" +
                "AddAccountToGroup -userid ann@example.com -group Designers\n" +
                "AddAccountToGroup -userid ann@example.com -group Administrators\n" +
                "login -userid ann@example.com -pass pw1\n" +
                "changepassword -oldpass pw1 -pass pw2\n");
            Assert.DoesNotContain("Error", added.Item2);
            string ann = Table<Account>("accounts").Single(a => a.EmailAddress == "ann@example.com").AccountID;
            // The group names are sorted, so ann's two memberships compare in a fixed order.
            Assert.Equal(new[] { "Administrators", "Designers" }, Table<Group>("groups").Where(g => g.AccountIDs.Contains(ann)).Select(g => g.EntityName).OrderBy(n => n));
            Assert.Equal("pw2", Table<Credential>("credentials").Single(c => c.UserID == "ann@example.com").Password);

            // After the change, pw1 is rejected and pw2 is accepted. An admin then removes ann,
            // which must also take her out of every group.
            var removed = Run("login -userid ann@example.com -pass pw1\nlogin -userid ann@example.com -pass pw2\n" + Login + "RemoveAccount -userid ann@example.com\n");
            Assert.Contains("Error: error logging in", removed.Item2);
            Assert.Contains("Welcome [ann@example.com]!", removed.Item2);
            Assert.Contains("Account Successfully Deleted", removed.Item2);
            Assert.DoesNotContain(Table<Account>("accounts"), a => a.AccountID == ann);
            Assert.DoesNotContain(Table<Group>("groups"), g => g.AccountIDs.Contains(ann));
        }

        [Fact]
        public void AddPortalSetting_NeedsALoginAndStoresTheDefaultEmailAddress()
        {
            // The same command is run twice: before login it fails for want of a user context, and
            // after login it succeeds and stores the address in the single portal-settings row.
            var result = Run("AddPortalSetting -useremail portal@example.com\n" + Login + "AddPortalSetting -useremail portal@example.com\n");
            Assert.Contains("Error: userContext needed. You must login first", result.Item2);
            Assert.Contains("Portal Settings Successfully", result.Item2);
            Assert.Equal("portal@example.com", Table<PortalSettings>("portalsettings").Single().DefaultEmailAddress);
        }

        [Fact]
        public void Browsing_TreeGotoListFilterSelectedAndPick()
        {
            // Letters pick items from a printed list and an empty line ends a list. Here "b" after
            // tree selects /Designers/Forms, and "c" after listentitytypes filters the listing to
            // FlowDefinition.
            var result = Run(Login + "tree\nb\nlist\n\ngoto -folder /Designers\nlistentitytypes\nc\nlist\na\n\nselected\n\n");
            Assert.Contains("b) /Designers/Forms", result.Item2);
            Assert.Contains("You have selected [/Designers/Forms]", result.Item2);
            Assert.Contains("a) Leave Form", result.Item2);
            string filtered = result.Item2.Substring(result.Item2.IndexOf("current entity type : [FlowDefinition]"));
            Assert.DoesNotContain("Order Form", filtered);
            // The count is the number of split parts minus one; three parts means the Approval
            // Flow line appears twice after the filter.
            Assert.Equal(2, filtered.Split(new[] { "you have selected [Approval Flow]" }, StringSplitOptions.None).Length - 1);

            // pick -b selects from the last listing; pick -z names no listed label, which ends the
            // script with exit code 1.
            var picked = RunScript("goto -folder /Designers\nlist\npick -b\npick -z\n");
            Assert.Equal(1, picked.Item1);
            Assert.Contains("you have selected [Approval Flow]", picked.Item2);
            Assert.Contains("the label is not in the list", picked.Item2);
        }

        [Fact]
        public void Components_RegisterUpdateUnregisterAndRegisterAnAssembly()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory, welnotec = typeof(Welnotec.Components.SilverTextBox).Assembly.Location;
            // Registers Grid, registers it again with other types, tries to unregister it without
            // its folder, registers the assembly twice and finally registers Grid with -new. The
            // run must end with exit code 1 while the update, not-found and already-exists
            // messages all appear.
            var result = RunScript("registercomponent -name Grid -classname Samples.Grid -type Page|Report -folder Samples/Grids\n" +
                "registercomponent -name Grid -classname Samples.Grid -type page -folder Samples/Grids\n" +
                "unregistercomponent -name Grid -classname Samples.Grid\n" +
                string.Concat(Enumerable.Repeat("registercomponentsassembly -source \"" + welnotec + "\" -shmdir \"" + bin + "\"\n", 2)) +
                "registercomponent -name Grid -classname Samples.Grid -type Page -folder Samples/Grids -new\n");
            Assert.Equal(1, result.Item1);
            Assert.Contains("Updating Component Grid", result.Item2);
            Assert.Contains("Grid component is not found", result.Item2);
            Assert.Contains("already exists", result.Item2);

            var folders = Table<Folder>("folders");
            Folder grids = folders.Single(f => f.EntityName == "Grids");
            Assert.Equal("TorveNor.ServiceLayer.Utilities.ComponentsFolder", grids.FolderBehaviorType);
            // Grids' parent's parent is Components, so the folder given as Samples/Grids is placed
            // under Components.
            Assert.Equal("Components", folders.Single(f => f.FolderID == folders.Single(s => s.FolderID == grids.EntityFolderID).EntityFolderID).EntityName);
            ElementRegistration grid = Table<StoredElement>("elements").Select(e => e.Registration).Single(r => r.Name == "Grid");
            // The second registration replaced Page|Report with Page, and the lowercase "page" was
            // accepted.
            Assert.Equal(new[] { ElementType.Page }, grid.ElementAttribute);
            Assert.Equal(grids.FolderID, grid.EntityFolderID);
            Assert.Contains("Updating Component SilverTextBox", result.Item2);
            ElementRegistration textBox = Table<StoredElement>("elements").Select(e => e.Registration).Single(r => r.ClassName == typeof(Welnotec.Components.SilverTextBox).FullName);
            Assert.Equal("SilverTextBox", textBox.Name);
            // Registering the assembly does not add SilverGridColumn, although it registers
            // SilverTextBox from the same assembly.
            Assert.DoesNotContain(Table<StoredElement>("elements"), e => e.Registration.ClassName == typeof(Welnotec.Designers.Forms.Containers.SilverGridColumn).FullName);
            var listed = Run(Login + "tree\n\ngoto -folder /Components/Welnotec.Components\nlist\n\n").Item2;
            Assert.Contains("/Components/Welnotec.Components", listed);
            Assert.Contains(") SilverTextBox", listed);

            // With its folder given, unregistering Grid succeeds (exit code 0) and removes its
            // element.
            Assert.Equal(0, RunScript("unregistercomponent -name Grid -classname Samples.Grid -folder Samples/Grids\n").Item1);
            Assert.DoesNotContain(Table<StoredElement>("elements").Select(e => e.Registration), r => r.Name == "Grid");
        }

        [Fact]
        public void ExecuteScript_SkipsCommentsAndStopsAtTheFirstError()
        {
            // Lines starting with # or //, and blank lines, are skipped and not echoed. The goto
            // to a missing folder stops the script, so bob, added before it, is stored and carl,
            // added after it, is not.
            var result = RunScript("# accounts\nAddAccount -userid bob@example.com -pass pw\n\n// no such folder\ngoto -folder /Nowhere\nAddAccount -userid carl@example.com -pass pw\n");
            Assert.Equal(1, result.Item1);
            Assert.DoesNotContain("# accounts", result.Item2);
            Assert.Contains("folder path does not exist", result.Item2);
            var emails = Table<Account>("accounts").Select(a => a.EmailAddress).ToList();
            Assert.Contains("bob@example.com", emails);
            Assert.DoesNotContain("carl@example.com", emails);
        }

        [Fact]
        public void EntityActions_RunThroughTheCommonHandlersAndTheAnswersAreStored()
        {
            string file = Path.Combine(root, "attachment.txt");
            File.WriteAllText(file, "attached");
            // Drives e1's actions one after another. At setquantity "many" fails to parse and 7 is
            // the retry; review answers "fine" and then "r"; publish is confirmed with y; download
            // writes into root. The closing list, b, a, y must remove e2.
            var result = Run(Login + "goto -folder /Designers\nlist\na\n\nlinkentity\nOrder\n\n" +
                "settitle\nNew Title\nsetquantity\nmany\n7\nsetduedate\n2024-03-01\nattachfile\n" + file + "\n" +
                "choosepriority\nc\nchoosetags\nb\n\neditrecipients\nadd\nbob@example.com\n\n" +
                "review\nfine\nr\npublish\ny\ndownload\n" + root + "\nshownote\ndescribeentity\nedit\n" +
                "list\nb\na\ny\n");
            Assert.Contains("Error: Input string was not in a correct format.", result.Item2);
            Assert.Contains("Fill in every field.", result.Item2);
            Assert.Contains("Links\nLink Entity\nSearch based on Entity Name:", result.Item2);
            Assert.Contains("Order Form (Samples.FormDefinition)", result.Item2);
            Assert.Contains("url: http://localhost/decisions/EntityEdit.aspx?contextId=", result.Item2);
            Assert.Equal("Order form notes\n", File.ReadAllText(Path.Combine(root, "note.txt")));

            // e1's stored actions keyed by name; each answer given in the session must be kept in
            // its action's current answer or selection, or in Outcome for review and publish.
            var actions = Table<StoredAction>("actions").Where(a => a.EntityID == "e1").ToDictionary(a => a.Action.Name, a => a);
            Assert.Equal("New Title", ((GetStringAction)actions["Set Title"].Action).CurrentAnswer);
            Assert.Equal(7, ((GetIntAction)actions["Set Quantity"].Action).CurrentAnswer);
            Assert.Equal(new DateTime(2024, 3, 1), ((GetDateTimeAction)actions["Set Due Date"].Action).CurrentAnswer);
            Assert.Equal("attached", System.Text.Encoding.UTF8.GetString(((GetFileAction)actions["Attach File"].Action).CurrentAnswer.Contents));
            Assert.Equal("high", ((MakeStringSelectionAction)actions["Choose Priority"].Action).CurrentSelection);
            Assert.Equal(new[] { "low", "medium" }, ((MakeMultiSelectionAction)actions["Choose Tags"].Action).CurrentSelection);
            // The recipients list keeps ann and adds bob from the editrecipients step.
            Assert.Equal(new[] { "ann@example.com", "bob@example.com" }, ((EditListAction)actions["Edit Recipients"].Action).CurrentList);
            Assert.Equal("rejected: fine", actions["Review"].Outcome);
            Assert.Equal("confirmed", actions["Publish"].Outcome);
            Assert.DoesNotContain(Table<EntityHeaderData>("entities"), e => e.Id == "e2");
        }
    }
}
