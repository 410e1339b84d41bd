/*
 * Starts the redirector web app through scripts/webhost.sh on a fixed port under a chosen virtual
 * directory and gives tests an HTTP client that does not follow redirects. When asked, it first
 * opens a WCF ServiceHost for the server configuration service over basic HTTP, so the app can
 * read that configuration at start. StopServer closes this host in the middle of a test. Dispose
 * stops the script, then the server, then the client. Parallel runs are off because every host
 * uses the same ports.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.ServiceModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Redirector.Tests
{
    /// <summary>003_DecisionsRedirector served by scripts/webhost.sh, with or without the PlatformServer
    /// stand-in (hosted here, reporting this project's App.config values) at the address of its Web.config.</summary>
    public class RedirectorHost : IDisposable
    {
        /// <summary>
        /// Expected site address for the default virtual directory only; it does not follow vdir.
        /// </summary>
        public const string BaseUri = "http://127.0.0.1:18810/decisions";
        private const string ServerAddress = "http://127.0.0.1:18802/decisions/ServiceConfiguration";

        /// <summary>
        /// Redirects are not followed, so tests see the Found status and its Location header.
        /// </summary>
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        private readonly string vdir;
        private ServiceHost server;

        public RedirectorHost(bool serverUp, string vdir = "/decisions")
        {
            this.vdir = vdir;
            if (serverUp)
            {
                // Opened before the script starts the app, so the configuration service is already
                // answering when the app starts.
                server = new ServiceHost(new PlatformServer.ServerConfigurationService());
                server.AddServiceEndpoint(typeof(PlatformServer.IServerConfigurationService), new BasicHttpBinding(), ServerAddress);
                server.Open();
            }
            Script("start");
        }

        public HttpResponseMessage Send(HttpMethod method, string path, string userAgent = null, HttpContent content = null)
        {
            // Trimming the trailing slash means vdir "/" with path "/Default.aspx" gives the URL
            // path "/Default.aspx", not "//Default.aspx".
            var request = new HttpRequestMessage(method, "http://127.0.0.1:18810" + vdir.TrimEnd('/') + path) { Content = content };
            // Added without validation, so any user agent string is sent exactly as given.
            if (userAgent != null)
                request.Headers.TryAddWithoutValidation("User-Agent", userAgent);
            return client.SendAsync(request).Result;
        }

        public HttpResponseMessage Get(string path, string userAgent = null) { return Send(HttpMethod.Get, path, userAgent); }

        public string Text(string path, string userAgent = null) { return Body(Get(path, userAgent)); }

        public static string Body(HttpResponseMessage response) { return response.Content.ReadAsStringAsync().Result; }

        public void StopServer()
        {
            // A null server is skipped, so Dispose after a test's own StopServer does not close
            // the host twice.
            if (server != null)
                server.Close();
            server = null;
        }

        public void Dispose()
        {
            Script("stop");
            StopServer();
            client.Dispose();
        }

        private void Script(string verb)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder to the first folder holding
            // scripts/webhost.sh, and the script runs from there.
            while (!File.Exists(Path.Combine(root, "scripts", "webhost.sh")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            // The script's arguments are the verb, the app folder, the port and the virtual
            // directory.
            var start = new ProcessStartInfo("bash", "scripts/webhost.sh " + verb + " 003_DecisionsRedirector 18810 " + vdir)
            {
                WorkingDirectory = root,
                UseShellExecute = false
            };
            using (Process script = Process.Start(start))
            {
                script.WaitForExit();
                // A nonzero exit from start or stop fails the test.
                Assert.Equal(0, script.ExitCode);
            }
        }
    }

    /// <summary>The host with its server up, shared by the tests of a class.</summary>
    public sealed class ServedRedirector : RedirectorHost
    {
        /// <summary>
        /// Used as a class fixture, so one host with its server up serves every test of a class.
        /// </summary>
        public ServedRedirector() : base(serverUp: true) { }
    }
}
