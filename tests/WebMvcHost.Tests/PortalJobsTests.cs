using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace WebMvcHost.Tests
{
    /// <summary>The portal served by scripts/webhost.sh on 127.0.0.1:19020 under /decisions, its store in a
    /// temp folder (TORVENOR_DATAFOLDER), and the PlatformServer stand-in at the Web.config's address.</summary>
    public sealed class PortalHost : IDisposable
    {
        public const string BaseUri = "http://127.0.0.1:19020/decisions";
        internal const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==";

        public readonly string Root;
        private readonly string data = Path.Combine(Path.GetTempPath(), "portaljobs-" + Guid.NewGuid().ToString("N"));
        private readonly Process server;

        public PortalHost()
        {
            Root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(Root, "scripts", "webhost.sh")))
                Root = Path.GetDirectoryName(Root.TrimEnd('/'));
            Directory.CreateDirectory(data);
            Table("accounts", "[{'AccountID':'a1','EntityName':'ann@example.com','EmailAddress':'ann@example.com','CanUsePortal':true,'IsActive':true}]");
            Table("credentials", "[{'AccountID':'a1','UserID':'ann@example.com','Password':'secret','FacebookID':'fb1'}]");
            Table("facebook", "[{'FacebookID':'fb1','Code':'c1','AccessToken':'t1'}]");
            Table("folders", "[{'FolderID':'f1','EntityName':'Designers','FullPath':'Designers','NestingLevel':1,'HasSubFolders':true}," +
                             "{'FolderID':'f2','EntityName':'Forms','EntityFolderID':'f1','FullPath':'Designers/Forms','NestingLevel':2}," +
                             "{'FolderID':'f3','EntityName':'Reports','FullPath':'Reports','NestingLevel':1}]");
            Table("htmlportalsettings", "[{'EnableHtmlPortal':true}]");
            Table("portalsettings", "[{'Theme':'Blue','Logo':'" + Png + "','EnableGuestAccount':true,'ShowHomeFolder':false,'DefaultFolderID':'f1'}]");
            Table("assignments", "[{'AssignmentId':'as1','AccountIDs':['GUEST ACCOUNT']}]");
            Table("themes", "[{'Id':'t1','Name':'Blue','Css':'body { color: navy; }','MobileCss':'body { font-size: 20px; }'}]");
            Table("themedocuments", "[{'Id':'d1','Data':'" + Png + "'}]");
            Table("servicecatalog", "[{'Id':'s1','EntityName':'Laptop','CatalogItemOrder':0},{'Id':'s2','EntityName':'Phone','CatalogItemOrder':1}]");

            server = Process.Start(new ProcessStartInfo("mono", Path.Combine(Root, "stubs/PlatformServer/bin/Debug/net48/PlatformServer.exe") +
                " ServerConfigurationAddress=http://127.0.0.1:19002/decisions/ServiceConfiguration HttpEndpointPort=19003 WatcherSocketPort=19004")
            { UseShellExecute = false });
            for (int tries = 0; !Listening(19002); tries++)
            {
                Assert.True(tries < 100, "PlatformServer did not start");
                Thread.Sleep(200);
            }
            Script("start");
        }

        private static bool Listening(int port)
        {
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }

        private void Table(string name, string rows)
        {
            File.WriteAllText(Path.Combine(data, name + ".json"), rows.Replace('\'', '"'));
        }

        public string Stored(string name)
        {
            return File.ReadAllText(Path.Combine(data, name + ".json"));
        }

        public void Dispose()
        {
            Script("stop");
            server.Kill();
            server.WaitForExit();
            Directory.Delete(data, true);
        }

        private void Script(string verb)
        {
            var start = new ProcessStartInfo("bash", "scripts/webhost.sh " + verb + " 010_DecisionsWebMvcHost 19020 /decisions")
            {
                WorkingDirectory = Root,
                UseShellExecute = false
            };
            start.EnvironmentVariables["TORVENOR_DATAFOLDER"] = data;
            using (Process script = Process.Start(start))
            {
                script.WaitForExit();
                Assert.Equal(0, script.ExitCode);
            }
        }
    }

    /// <summary>A browser: its cookies, and the answer to its last request.</summary>
    public class Browser
    {
        public readonly CookieContainer Cookies = new CookieContainer();
        public HttpStatusCode Status;
        public string Location;
        public string ContentType;
        public byte[] Bytes;
        public string Body { get { return Encoding.UTF8.GetString(Bytes); } }

        public string Get(string path, bool ajax = false) { return Send(path, null, ajax); }

        public string Post(string path, string form) { return Send(path, form, false); }

        private string Send(string path, string form, bool ajax)
        {
            var request = (HttpWebRequest)WebRequest.Create(PortalHost.BaseUri + path);
            request.AllowAutoRedirect = false;
            request.CookieContainer = Cookies;
            if (ajax)
                request.Headers["X-Requested-With"] = "XMLHttpRequest";
            if (form != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] content = Encoding.UTF8.GetBytes(form);
                using (Stream stream = request.GetRequestStream())
                    stream.Write(content, 0, content.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            using (response)
            using (var body = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(body);
                Status = response.StatusCode;
                Location = response.Headers["Location"];
                ContentType = response.ContentType;
                Bytes = body.ToArray();
            }
            return Body;
        }

        public Browser SignIn(string user, string password)
        {
            Post("/Account/Login", "Username=" + Uri.EscapeDataString(user) + "&Password=" + password);
            return this;
        }
    }

    public class PortalJobsTests : IClassFixture<PortalHost>
    {
        private readonly PortalHost host;

        public PortalJobsTests(PortalHost host)
        {
            this.host = host;
        }

        [Fact]
        public void SignInWithThePasswordLockUnlockAndSignOut()
        {
            var browser = new Browser();
            browser.Get("/Path/Reports");
            Assert.Equal("/decisions/Account/Login?ReturnUrl=%2fdecisions%2fPath%2fReports", browser.Location);

            Assert.Contains("The user name or password is incorrect.", browser.Post("/Account/Login", "Username=ann%40example.com&Password=wrong"));
            browser.Post("/Account/Login", "Username=ann%40example.com&Password=secret&ReturnUrl=%2fdecisions%2fPath%2fReports");
            Assert.Equal("/decisions/Path/Reports", browser.Location);
            Assert.Contains("<span id=\"user\">ann@example.com</span>", browser.Get("/Path/Reports"));

            Assert.Contains("Locked for ann@example.com", browser.Get("/Account/LockPortal"));
            browser.Get("/Path/Reports");
            Assert.Contains("Enter your password to unlock", browser.Get(browser.Location.Substring("/decisions".Length)));
            Assert.Contains("The password is incorrect.", browser.Post("/Account/UnlockPortal?returnUrl=%2Fdecisions%2FPath%2FReports", "Password=wrong"));
            browser.Post("/Account/UnlockPortal?returnUrl=%2Fdecisions%2FPath%2FReports", "Password=secret");
            Assert.Equal("/decisions/Path/Reports", browser.Location);
            Assert.Contains("<h1>Reports</h1>", browser.Get("/Path/Reports"));

            browser.Get("/Account/Logout");
            browser.Get("/Path/Reports");
            Assert.Equal(HttpStatusCode.Found, browser.Status);
            Assert.StartsWith("/decisions/Account/Login", browser.Location);
        }

        [Fact]
        public void GuestEntersOnlyThroughAnAssignmentOpenToGuests()
        {
            var stranger = new Browser();
            stranger.Get("/Home/RunAssignment?AssignmentId=other");
            stranger.Get("/Home/Index?AssignmentID=other");
            Assert.StartsWith("/decisions/Account/Login", stranger.Location);

            var guest = new Browser();
            guest.Get("/Home/RunAssignment?AssignmentId=as1");
            Assert.Equal("/decisions/Path?AssignmentID=as1", guest.Location);
            Assert.Contains("<span id=\"user\">GUEST</span>", guest.Get("/Path?AssignmentID=as1"));
        }

        [Fact]
        public void HomeShowsTheStoredFolderTreeAndFoldersByPathAndById()
        {
            var browser = new Browser().SignIn("ann@example.com", "secret");
            string home = browser.Get("/");
            Assert.Contains("<h1>Designers</h1>", home);
            Assert.Contains("<a href=\"/decisions/Path/Reports\">Reports</a>", home);

            string forms = browser.Get("/Path/Designers/Forms");
            Assert.Contains("<h1>Forms</h1>", forms);
            Assert.Contains("<a href=\"/decisions/Path/Designers/Forms\">Forms</a>", forms);
            Assert.Contains("<p>Folder id: f3</p>", browser.Get("/Id/f3"));

            Assert.Contains("<a href=\"/decisions/Id/f2\">f2</a>", browser.Get("/Folder/f2"));
        }

        [Fact]
        public void ThemeCssLogoAndImagesComeFromTheStore()
        {
            var browser = new Browser();
            Assert.Equal("body { color: navy; }", browser.Get("/Theme/Css"));
            Assert.StartsWith("text/css", browser.ContentType);
            Assert.Equal("body { font-size: 20px; }", browser.Get("/Theme/MobileCss"));
            browser.Get("/Theme/GetLogo");
            Assert.Equal(PortalHost.Png, Convert.ToBase64String(browser.Bytes));
            browser.Get("/js/ImageHandler.ashx?documentId=d1");
            Assert.Equal("image/png", browser.ContentType);
            Assert.Equal(PortalHost.Png, Convert.ToBase64String(browser.Bytes));
            browser.Get("/Theme/Image?documentId=none");
            Assert.Equal(HttpStatusCode.NotFound, browser.Status);
        }

        [Fact]
        public void ErrorsShowTheCommonErrorPageOrAnAjaxAnswer()
        {
            var browser = new Browser().SignIn("ann@example.com", "secret");
            Assert.Contains("<p id=\"message\">THE CONTROLLER FOR PATH &#39;/DECISIONS/NOSUCH/PAGE&#39; WAS NOT FOUND", browser.Get("/NoSuch/Page"));
            Assert.Equal(HttpStatusCode.InternalServerError, browser.Status);

            Assert.Contains("<p id=\"message\">NO SERVICE CATALOG ITEM NONE</p>", browser.Get("/Action/ReorderItems?keys=none"));
            Assert.StartsWith("System.ArgumentException: No service catalog item none", browser.Get("/Action/ReorderItems?keys=none", ajax: true));
            Assert.Equal(HttpStatusCode.InternalServerError, browser.Status);

            string message = "TypeError " + Guid.NewGuid().ToString("N");
            browser.Post("/HtmlPage/Page/ScriptErrorHandling", "exception=" + Uri.EscapeDataString(message));
            Assert.Equal(HttpStatusCode.OK, browser.Status);
            Assert.Contains("ERROR [Ajax Error] " + message, File.ReadAllText(Path.Combine(host.Root, "010_DecisionsWebMvcHost/logfile.log")));

            Assert.Contains("<dt>User</dt><dd>ann@example.com</dd>", browser.Get("/Action/SystemInformation"));
        }

        [Fact]
        public void ReorderItemsStoresTheNewOrderOfTheServiceCatalog()
        {
            var browser = new Browser().SignIn("ann@example.com", "secret");
            string catalog = browser.Get("/Action/ReorderItems?keys=s2|s1&componentId=c1");
            Assert.True(catalog.IndexOf("0 Phone") < catalog.IndexOf("1 Laptop") && catalog.IndexOf("0 Phone") > 0, catalog);
            Assert.Contains("{\"Id\":\"s2\",\"EntityName\":\"Phone\",\"CatalogItemOrder\":0}", Regex.Replace(host.Stored("servicecatalog"), @"\s", ""));
        }

        [Fact]
        public void FacebookCallbackSignsInTheStoredFacebookUser()
        {
            var browser = new Browser();
            browser.Get("/FacebookCredentialsHandler.axd");
            Assert.Equal(HttpStatusCode.Forbidden, browser.Status);
            Assert.Equal("access_denied<br />Tom &amp; Jerry", browser.Get("/FacebookCredentialsHandler.axd?error=access_denied&error_description=Tom+%26+Jerry"));
            Assert.Equal(HttpStatusCode.InternalServerError, browser.Status);

            browser.Get("/FacebookCredentialsHandler.axd?code=c1");
            Assert.Equal("/decisions", browser.Location);
            Assert.Contains("<span id=\"user\">fb1</span>", browser.Get("/"));
        }
    }
}

namespace WebMvcHost.Tests
{
    public class PlatformFaultTests
    {
        [Theory]
        [InlineData(30000, true)]
        [InlineData(30001, true)]
        [InlineData(30003, true)]
        [InlineData(30002, false)]
        public void OnlyInvalidSessionFaultsAnswerUnauthorized(int code, bool unauthorized)
        {
            var context = new System.Web.Mvc.ExceptionContext();
            new Decisions.Web.Mvc.Host.Filters.HandleInvalidUserSessionException().OnFrameworkFault(context,
                new System.ServiceModel.FaultException<TorveNor.ServiceLayer.Utilities.FrameworkFault>(new TorveNor.ServiceLayer.Utilities.FrameworkFault { ErrorCode = code }));
            Assert.Equal(unauthorized, context.Result is System.Web.Mvc.HttpUnauthorizedResult);
            Assert.Equal(unauthorized, context.ExceptionHandled);
        }
    }
}
