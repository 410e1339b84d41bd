/*
 * Drives the Melsario flow-step factory against a command service that the constructor starts on a
 * fixed port over a throwaway data folder. It checks module start, toolbox listing, step runs,
 * faults and settings changes. xUnit makes a new instance for each test, so every test gets
 * freshly seeded users and spaces, and Dispose stops the service and deletes the folder. Parallel
 * runs are turned off because the port, PlatformStore.DataFolder and the module settings are state
 * shared by the whole process. CreateStep gives no step until GetStepsInformation has listed the
 * full category path, so the step tests list first and then build each step through Run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web.Services.Protocols;
using Melsario;
using Melsario.MelsarioCommandService;
using MelsarioService;
using TorveNor.Design.Flow;
using TorveNor.Design.Flow.Service;
using TorveNor.ServiceLayer;
using TorveNor.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Melsario.Tests
{
    /// <summary>A fresh data folder and the Melsario stand-in on 127.0.0.1:18901 with two users' spaces.</summary>
    public class MelsarioTests : IDisposable
    {
        /// <summary>
        /// Must name the same port that the constructor passes to CommandService; tests write it
        /// into the module settings so that steps reach this service.
        /// </summary>
        private const string Address = "http://127.0.0.1:18901/CommandWebService.asmx";
        /// <summary>
        /// Root category, then sub-category. Steps are listed only at this full path, not at the
        /// root alone.
        /// </summary>
        private static readonly string[] Nodes = { "Melsario", "Advanced" };
        /// <summary>
        /// Unique for each test instance, so every test starts with no stored module settings.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "melsario-" + Guid.NewGuid().ToString("N"));
        private readonly CommandService service;

        public MelsarioTests()
        {
            // Set before the service starts, so stored settings and data go to this test's folder.
            PlatformStore.DataFolder = folder;
            var state = new State();
            state.Users.Add(new User { UserName = "ann", Password = "secret" });
            state.Users.Add(new User { UserName = "bob", Password = "hunter2" });
            // The two spaces have different owners, which the export test relies on: the first
            // user may export from s1 but not from s3.
            state.Spaces.Add(new Space { ID = "s1", Name = "Sales", Owner = "ann" });
            state.Spaces.Add(new Space { ID = "s3", Name = "Finance", Owner = "bob" });
            service = new CommandService(state, 18901);
            service.Start();
        }

        public void Dispose()
        {
            // Stopping frees the fixed port, which the next test's constructor binds again.
            service.Stop();
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        /// <summary>
        /// Builds the step whose id is "Melsario-" plus the operation and runs it with inputs given
        /// as alternating name and value. For example, Run(f, "Login", "username", u, "password",
        /// p) gives the start data {username: u, password: p}. Inputs must come in pairs, and each
        /// name must be a string.
        /// </summary>
        private static ResultData Run(MelsarioStepFactory factory, string operation, params object[] inputs)
        {
            // The id keeps the operation's own spelling; CreateStep gives null for an id the
            // factory has not listed.
            var step = (IStep)factory.CreateStep(Nodes, "Melsario-" + operation);
            var data = new Dictionary<string, object>();
            for (int i = 0; i < inputs.Length; i += 2)
                data[(string)inputs[i]] = inputs[i + 1];
            return step.Run(new StepStartData(data));
        }

        [Fact]
        public void ModuleStartRegistersTheFactoryAndSavesEmptySettings()
        {
            // Initialize registers the factory with the flow editor and the settings type with the
            // module settings store, as the asserts below check.
            new MelsarioStepFactory().Initialize();
            new MelsarioIntegrationSettings().Initialize();

            Assert.Contains(FlowEditService.GetModuleBasedFlowStepFactories(), f => f is MelsarioStepFactory);
            // Set again before the settings are read, so the file checked below is the one in this
            // test's folder.
            PlatformStore.DataFolder = folder;
            // A new folder has no saved address, so the setting reads as empty and is written to
            // modulesettings.json under the settings type's full name.
            Assert.Equal("", ModuleSettingsAccessor<MelsarioIntegrationSettings>.Instance.MelsarioAPIUrl);
            Assert.Contains("Melsario.MelsarioIntegrationSettings", File.ReadAllText(Path.Combine(folder, "modulesettings.json")));
        }

        [Fact]
        public void ToolboxListsTheOperationsAsSteps()
        {
            var factory = new MelsarioStepFactory();
            // Before any listing, the factory knows no step ids and returns null.
            Assert.Null(factory.CreateStep(Nodes, "Melsario-Login"));
            Assert.Equal(new[] { "Melsario" }, factory.GetRootCategories(null, null));
            Assert.Equal(new[] { "Advanced" }, factory.GetSubCategories(new[] { "Melsario" }, null, null));
            // The root category alone holds no steps; they sit under Advanced.
            Assert.Empty(factory.GetStepsInformation(new[] { "Melsario" }, null, null));

            FlowStepToolboxInformation[] steps = factory.GetStepsInformation(Nodes, null, null);
            Assert.Contains(steps, s => s.Name == "Login" && s.StepId == "Melsario-Login");
            // The toolbox name and the step id can differ: the id keeps the operation's spelling
            // exportReportToPDF, and Run must be called with that spelling.
            Assert.Contains(steps, s => s.Name == "ExportReportToPDF" && s.StepId == "Melsario-exportReportToPDF");
            // The Async and Completed variants of the service operations are left out of the
            // toolbox.
            Assert.DoesNotContain(steps, s => s.StepId.EndsWith("Async") || s.StepId.EndsWith("Completed"));
            Assert.IsType<MelsarioWebServiceStep>(factory.CreateStep(Nodes, "Melsario-listSpaces"));
        }

        [Fact]
        public void StepsLogInListSpacesAndExportAReport()
        {
            ModuleSettingsAccessor<MelsarioIntegrationSettings>.Instance.MelsarioAPIUrl = Address;
            var factory = new MelsarioStepFactory();
            factory.GetStepsInformation(Nodes, null, null);

            // A successful step leaves by the Done exit with its return value under Result; here
            // that value is the token the later steps pass on.
            ResultData login = Run(factory, "Login", "username", "ann", "password", "secret");
            Assert.Equal("Done", login.ExitPointName);
            string token = (string)login.Data["Result"];

            // Only spaces owned by the signed-in user come back, so the list holds Sales but not
            // Finance.
            var spaces = (UserSpace[])Run(factory, "listSpaces", "token", token).Data["Result"];
            Assert.Equal(new[] { "Sales" }, spaces.Select(s => s.Name));

            // The export returns a token; getExportData turns it into text naming the report path,
            // the space name and each filter as column, operator and value.
            var filters = new[] { new Filter { Column = "Region", Operator = "=", Value = "West" } };
            string export = (string)Run(factory, "exportReportToPDF", "token", token, "spaceId", "s1", "reportPath", "/shared/Orders", "reportFilters", filters).Data["Result"];
            Assert.Equal("PDF export of /shared/Orders in space Sales; where Region = West",
                Run(factory, "getExportData", "token", token, "exportToken", export).Data["Result"]);

            // Exporting from a space owned by the other user fails, and the step reports this
            // through the Error exit rather than by throwing.
            ResultData other = Run(factory, "exportReportToPDF", "token", token, "spaceId", "s3", "reportPath", "/shared/Orders");
            Assert.Equal("Error", other.ExitPointName);
        }

        [Fact]
        public void SettingTheAddressReachesTheStepsAlreadyRun()
        {
            var factory = new MelsarioStepFactory();
            factory.GetStepsInformation(Nodes, null, null);
            // The fresh folder has no address yet, so the login fails.
            Assert.Equal("Error", Run(factory, "Login", "username", "ann", "password", "secret").ExitPointName);

            // Once the address is set, the next run through the same factory can sign in.
            ModuleSettingsAccessor<MelsarioIntegrationSettings>.Instance.MelsarioAPIUrl = Address;
            Assert.Equal("Done", Run(factory, "Login", "username", "ann", "password", "secret").ExitPointName);
        }

        [Fact]
        public void AWrongTokenGivesTheServicesFault()
        {
            ModuleSettingsAccessor<MelsarioIntegrationSettings>.Instance.MelsarioAPIUrl = Address;
            var factory = new MelsarioStepFactory();
            factory.GetStepsInformation(Nodes, null, null);

            // The service's fault comes back in the step data under Exception as the SoapException
            // itself, carrying the service's message.
            ResultData result = Run(factory, "listSpaces", "token", "wrong");

            Assert.Equal("Error", result.ExitPointName);
            var fault = Assert.IsType<SoapException>(result.Data["Exception"]);
            Assert.Equal("Invalid token", fault.Message);
        }

        /// <summary>
        /// Runs Melsario.Example.exe from the test output folder under mono, with
        /// TORVENOR_DATAFOLDER pointing at this test's folder, and returns its standard output. All
        /// output is read before WaitForExit, so a child that fills the pipe cannot stall the wait.
        /// </summary>
        private string Example(string arguments)
        {
            var start = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Melsario.Example.exe") + " " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["TORVENOR_DATAFOLDER"] = folder;
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void EditSettingsChangesTheAddressTheNextStepUses()
        {
            // With no address set, the empty setting makes the step fail with UriFormatException
            // in the output.
            Assert.Contains("UriFormatException", Example("run Login username=ann password=secret"));

            // The settings command saves the address to the shared data folder, and the next
            // separate process reads it from there.
            Assert.Contains("actions: Edit Settings", Example("settings MelsarioAPIUrl=" + Address));

            Assert.Contains("exit: Done", Example("run Login username=ann password=secret"));
        }
    }
}
