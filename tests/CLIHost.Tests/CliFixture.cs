/*
 * Gives each test its own temporary root, with a copy of the sample data files from the data
 * folder beside the test binaries and an empty home folder. Run starts DecisionsCLIHost.exe under
 * mono with its environment pointed at those folders, types the input and returns the exit code
 * with all output. RunScript wraps Run for executescript, and Table reads the same files in
 * process to check what the program stored. Tests run one at a time, and Dispose removes the root.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using TorveNor.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CLIHost.Tests
{
    /// <summary>
    /// A fresh copy of the CLI's sample data folder and an empty home folder; Run starts the program
    /// as its start command does, with the text to type on its standard input.
    /// </summary>
    public abstract class CliFixture : IDisposable
    {
        /// <summary>
        /// Each instance gets a new GUID, and xUnit builds one instance per test, so no two tests
        /// share data.
        /// </summary>
        protected readonly string root = Path.Combine(Path.GetTempPath(), "clihost-" + Guid.NewGuid().ToString("N"));
        protected const string Admin = "-userid admin@example.com -pass admin";

        protected CliFixture()
        {
            Directory.CreateDirectory(Path.Combine(root, "home"));
            Directory.CreateDirectory(DataFolder);
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data")))
                File.Copy(file, Path.Combine(DataFolder, Path.GetFileName(file)));
        }

        protected string DataFolder { get { return Path.Combine(root, "data"); } }

        protected string Home { get { return Path.Combine(root, "home"); } }

        /// <summary>The exit code and what the program wrote.</summary>
        protected Tuple<int, string> Run(string input, string arguments = "")
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DecisionsCLIHost.exe") + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["HOME"] = Home;
            start.EnvironmentVariables.Remove("XDG_DATA_HOME");
            // PlatformStore.DataFolder turns the setting name TorveNor.DataFolder into this
            // variable name (dots to underscores, upper case) and uses it when no app setting
            // names a folder.
            start.EnvironmentVariables["TORVENOR_DATAFOLDER"] = DataFolder;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                // Standard error is drained in the background while standard output is read, so a
                // program that fills the error pipe can't stall both sides.
                var error = process.StandardError.ReadToEndAsync();
                process.StandardInput.Write(input);
                // Closing input gives the program end of file once the typed text is used up, so
                // it does not wait for more.
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), "the program did not end");
                return Tuple.Create(process.ExitCode, output + error.Result);
            }
        }

        /// <summary>Runs a script file of commands through executescript, signed in as the admin.</summary>
        protected Tuple<int, string> RunScript(string script, string input = "")
        {
            string path = Path.Combine(root, "script.txt");
            File.WriteAllText(path, script);
            return Run(input, "executescript -source \"" + path + "\" " + Admin);
        }

        protected List<T> Table<T>(string name)
        {
            // Setting the folder also clears the cached tables, so the rows are read fresh from
            // what the program wrote.
            PlatformStore.DataFolder = DataFolder;
            return PlatformStore.Table<T>(name);
        }

        public void Dispose()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }
    }
}
