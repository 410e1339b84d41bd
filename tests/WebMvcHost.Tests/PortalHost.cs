using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using TorveNor.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebMvcHost.Tests
{
    /// <summary>010 served by scripts/webhost.sh on 127.0.0.1:port under a virtual directory, over a data folder of
    /// its own (TORVENOR_DATAFOLDER) that the fixture seeds, with the PlatformServer stand-in at the Web.config's
    /// address; its <see cref="Browser"/> signed in as admin@example.com when the fixture asks for it.</summary>
    public abstract class PortalHost : IDisposable
    {
        public readonly string Root = FindRoot();
        public readonly string App;
        public readonly string BaseUri;
        public readonly string Data = Path.Combine(Path.GetTempPath(), "webmvchost-" + Guid.NewGuid().ToString("N"));
        public readonly Browser Browser;
        private readonly string script;
        private Process server;

        /// <param name="serverSettings">The PlatformServer's settings besides its address ("name=value ...").</param>
        /// <param name="appOfItsOwn">Serves a folder of the fixture's own that links to 010's files (cp -rs), for files a test adds to the app.</param>
        protected PortalHost(int port, string virtualDirectory, string serverSettings, bool signIn, bool appOfItsOwn = false)
        {
            App = Path.Combine(Root, "010_DecisionsWebMvcHost");
            if (appOfItsOwn)
            {
                Process.Start(new ProcessStartInfo("cp", "-rs " + App + " " + Data + "-app") { UseShellExecute = false }).WaitForExit();
                App = Data + "-app";
            }
            BaseUri = "http://127.0.0.1:" + port + virtualDirectory;
            script = App + " " + port + " " + virtualDirectory;
            Browser = new Browser(this);
            Directory.CreateDirectory(Data);
            PlatformStore.DataFolder = Data;
            try
            {
                Seed();
                string address = XDocument.Load(Path.Combine(App, "Web.config")).Descendants("add")
                    .First(a => (string)a.Attribute("key") == "ServerConfigurationAddress").Attribute("value").Value;
                // The address may be held for a while by the last host's server: started again until it is ours.
                for (int tries = 0; server == null || server.HasExited; tries++)
                {
                    Assert.True(tries < 60, "PlatformServer did not start");
                    if (server != null)
                        Thread.Sleep(500);
                    server = Process.Start(new ProcessStartInfo("mono", Path.Combine(Root, "stubs/PlatformServer/bin/Debug/net48/PlatformServer.exe")
                        + " ServerConfigurationAddress=" + address + " " + serverSettings) { UseShellExecute = false, RedirectStandardOutput = true });
                    server.StandardOutput.ReadLine();
                    Thread.Sleep(300);
                }
                Script("start");
                // Signed in: the login answers with a redirect (not followed) and the forms cookie.
                if (signIn)
                    Assert.Single(Browser.SignIn("admin@example.com", "admin").Cookies.GetCookies(new Uri(BaseUri)).Cast<Cookie>(), c => c.Name == ".MONOAUTH");
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>Writes the tables the host starts with into <see cref="Data"/>.</summary>
        protected abstract void Seed();

        /// <summary>Writes a table as JSON, written with ' for ".</summary>
        protected void Store(string name, string rows)
        {
            File.WriteAllText(Path.Combine(Data, name + ".json"), rows.Replace('\'', '"'));
        }

        /// <summary>Adds rows to a table and writes it.</summary>
        protected static void Rows<T>(string table, params T[] rows)
        {
            PlatformStore.Table<T>(table).AddRange(rows);
            PlatformStore.Save(table);
        }

        /// <summary>A table's file as the host has written it.</summary>
        public string Stored(string name)
        {
            return File.ReadAllText(Path.Combine(Data, name + ".json"));
        }

        /// <summary>A table as the host has written it.</summary>
        public System.Collections.Generic.List<T> Table<T>(string table)
        {
            PlatformStore.DataFolder = Data;
            return PlatformStore.Table<T>(table);
        }

        public void Dispose()
        {
            Script("stop");
            if (server != null && !server.HasExited)
                server.Kill();
            server?.WaitForExit();
            if (Directory.Exists(Path.Combine(App, "upload")))
                Directory.Delete(Path.Combine(App, "upload"), true);
            if (App == Data + "-app")
                Directory.Delete(App, true);
            Directory.Delete(Data, true);
        }

        private static string FindRoot()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "scripts", "webhost.sh")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            return root;
        }

        private void Script(string verb)
        {
            var start = new ProcessStartInfo("bash", "scripts/webhost.sh " + verb + " " + script) { WorkingDirectory = Root, UseShellExecute = false };
            start.EnvironmentVariables["TORVENOR_DATAFOLDER"] = Data;
            using (Process process = Process.Start(start))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }
    }

    /// <summary>A browser of a host: its cookies, and the answer to its last request.</summary>
    public class Browser
    {
        public readonly CookieContainer Cookies = new CookieContainer();
        public HttpStatusCode Status;
        public string Location;
        public string ContentType;
        public byte[] Bytes;
        private readonly string baseUri;

        public Browser(PortalHost host)
        {
            baseUri = host.BaseUri;
        }

        public string Body { get { return new StreamReader(new MemoryStream(Bytes)).ReadToEnd(); } }

        public string Get(string path, bool ajax = false) { return Send("GET", path, ajax: ajax); }

        public string Post(string path, string form) { return Send("POST", path, form); }

        public string Send(string method, string path, string body = null, string contentType = "application/x-www-form-urlencoded", string userAgent = null, bool ajax = false)
        {
            var request = (HttpWebRequest)WebRequest.Create(baseUri + path);
            request.Method = method;
            request.UserAgent = userAgent;
            request.AllowAutoRedirect = false;
            request.CookieContainer = Cookies;
            if (ajax)
                request.Headers["X-Requested-With"] = "XMLHttpRequest";
            if (body != null)
            {
                request.ContentType = contentType;
                byte[] content = Encoding.UTF8.GetBytes(body);
                using (Stream stream = request.GetRequestStream())
                    stream.Write(content, 0, content.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            using (response)
            using (var answer = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(answer);
                Status = response.StatusCode;
                Location = response.Headers["Location"];
                ContentType = response.ContentType;
                Bytes = answer.ToArray();
            }
            return Body;
        }

        public Browser SignIn(string user, string password)
        {
            Post("/Account/Login", "Username=" + Uri.EscapeDataString(user) + "&Password=" + password);
            return this;
        }
    }
}
