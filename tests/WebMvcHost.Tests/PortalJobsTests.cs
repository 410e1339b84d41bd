/*
 * Runs the MVC portal end to end over a seeded store and checks one platform fault filter on its
 * own. PortalJobsHost starts the portal on port 19020 under /decisions. Its Seed fills the tables
 * the tests read: one account with a password and a Facebook link, a three-folder tree, portal and
 * theme settings, a guest assignment and a two-item service catalog. PortalJobsTests gets that one
 * host through IClassFixture and drives it through Browser objects, which carry sign-in state
 * across requests. Because the host is shared, a store change made by one test, such as the
 * reordered catalog, stays visible to the tests that run after it.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace WebMvcHost.Tests
{
    /// <summary>The portal on 127.0.0.1:19020 under /decisions, not signed in, over folders, settings, a theme
    /// and a service catalog.</summary>
    public sealed class PortalJobsHost : PortalHost
    {
        /// <summary>
        /// Base64 text stored both as the portal logo and as theme document d1; the theme test
        /// re-encodes the bytes the portal serves and compares them with this same constant, so
        /// both sides change together.
        /// </summary>
        internal const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==";

        /// <summary>
        /// Every expected Location in the tests starts with /decisions because of the virtual path
        /// given here, while Browser paths are written without it.
        /// </summary>
        public PortalJobsHost() : base(19020, "/decisions", "HttpEndpointPort=19003 WatcherSocketPort=19004", false) { }

        /// <summary>
        /// Tables are stored as JSON text with single quotes; the rows below are exactly what the
        /// assertions depend on, so changing an id, name or flag here changes the expected pages.
        /// </summary>
        protected override void Seed()
        {
            Store("accounts", "[{'AccountID':'a1','EntityName':'ann@example.com','EmailAddress':'ann@example.com','CanUsePortal':true,'IsActive':true}]");
            Store("credentials", "[{'AccountID':'a1','UserID':'ann@example.com','Password':'secret','FacebookID':'fb1'}]");
            // The Facebook callback test sends code=c1 and expects to end up signed in as fb1
            // through this row.
            Store("facebook", "[{'FacebookID':'fb1','Code':'c1','AccessToken':'t1'}]");
            // f1 Designers is a root with sub folder f2 Forms (EntityFolderID f1, path
            // Designers/Forms), and f3 Reports is a second root; tests reach them by path, by /Id
            // and by /Folder.
            Store("folders", "[{'FolderID':'f1','EntityName':'Designers','FullPath':'Designers','NestingLevel':1,'HasSubFolders':true}," +
                             "{'FolderID':'f2','EntityName':'Forms','EntityFolderID':'f1','FullPath':'Designers/Forms','NestingLevel':2}," +
                             "{'FolderID':'f3','EntityName':'Reports','FullPath':'Reports','NestingLevel':1}]");
            Store("htmlportalsettings", "[{'EnableHtmlPortal':true}]");
            // DefaultFolderID f1 is why the home page heading is Designers; theme Blue supplies
            // /Theme/Css, and EnableGuestAccount together with the assignment row opens as1 to
            // guests.
            Store("portalsettings", "[{'Theme':'Blue','Logo':'" + Png + "','EnableGuestAccount':true,'ShowHomeFolder':false,'DefaultFolderID':'f1'}]");
            // Only as1 names GUEST ACCOUNT, so a guest asking for any other assignment id is sent
            // to the login page.
            Store("assignments", "[{'AssignmentId':'as1','AccountIDs':['GUEST ACCOUNT']}]");
            // Css and MobileCss come back verbatim from /Theme/Css and /Theme/MobileCss.
            Store("themes", "[{'Id':'t1','Name':'Blue','Css':'body { color: navy; }','MobileCss':'body { font-size: 20px; }'}]");
            Store("themedocuments", "[{'Id':'d1','Data':'" + Png + "'}]");
            // Order starts as 0 Laptop, 1 Phone; the reorder test reverses it in the shared store.
            Store("servicecatalog", "[{'Id':'s1','EntityName':'Laptop','CatalogItemOrder':0},{'Id':'s2','EntityName':'Phone','CatalogItemOrder':1}]");

            // The theme the portal ships ("Decisions"), with its colours, gradient, font and brushes.
            Rows("themes", Newtonsoft.Json.JsonConvert.DeserializeObject<TorveNor.ServiceLayer.Services.Theme.ThemeData[]>(File.ReadAllText(Path.Combine(App, "App_Data", "themes.json"))));
        }
    }

    /// <summary>
    /// xUnit builds the PortalJobsHost fixture once for the class and passes it to each test
    /// instance, so seeding happens once.
    /// </summary>
    public class PortalJobsTests : IClassFixture<PortalJobsHost>
    {
        private readonly PortalJobsHost host;

        public PortalJobsTests(PortalJobsHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// Walks the whole sign-in life: redirect to login, wrong and right password, lock, unlock
        /// and logout, all in one Browser so its session carries through.
        /// </summary>
        [Fact]
        public void SignInWithThePasswordLockUnlockAndSignOut()
        {
            var browser = new Browser(host);
            browser.Get("/Path/Reports");
            // The original path comes back URL-encoded in ReturnUrl; the correct-password post
            // below supplies that ReturnUrl and is redirected to it.
            Assert.Equal("/decisions/Account/Login?ReturnUrl=%2fdecisions%2fPath%2fReports", browser.Location);

            Assert.Contains("The user name or password is incorrect.", browser.Post("/Account/Login", "Username=ann%40example.com&Password=wrong"));
            browser.Post("/Account/Login", "Username=ann%40example.com&Password=secret&ReturnUrl=%2fdecisions%2fPath%2fReports");
            Assert.Equal("/decisions/Path/Reports", browser.Location);
            Assert.Contains("<span id=\"user\">ann@example.com</span>", browser.Get("/Path/Reports"));

            // After locking, the next page request is redirected to the unlock page instead of
            // being served.
            Assert.Contains("Locked for ann@example.com", browser.Get("/Account/LockPortal"));
            browser.Get("/Path/Reports");
            // Location holds the full path, while Browser.Get takes paths without the virtual
            // directory, so the prefix is cut off before following it.
            Assert.Contains("Enter your password to unlock", browser.Get(browser.Location.Substring("/decisions".Length)));
            Assert.Contains("The password is incorrect.", browser.Post("/Account/UnlockPortal?returnUrl=%2Fdecisions%2FPath%2FReports", "Password=wrong"));
            browser.Post("/Account/UnlockPortal?returnUrl=%2Fdecisions%2FPath%2FReports", "Password=secret");
            Assert.Equal("/decisions/Path/Reports", browser.Location);
            Assert.Contains("<h1>Reports</h1>", browser.Get("/Path/Reports"));

            // After logout the same session is sent to login again, answered with a 302 Found.
            browser.Get("/Account/Logout");
            browser.Get("/Path/Reports");
            Assert.Equal(HttpStatusCode.Found, browser.Status);
            Assert.StartsWith("/decisions/Account/Login", browser.Location);
        }

        /// <summary>
        /// A stranger asking for an assignment not open to guests lands on login; only the second
        /// request's Location is checked, so Home/Index with an unknown AssignmentID must redirect
        /// too.
        /// </summary>
        [Fact]
        public void GuestEntersOnlyThroughAnAssignmentOpenToGuests()
        {
            var stranger = new Browser(host);
            stranger.Get("/Home/RunAssignment?AssignmentId=other");
            stranger.Get("/Home/Index?AssignmentID=other");
            Assert.StartsWith("/decisions/Account/Login", stranger.Location);

            var guest = new Browser(host);
            // RunAssignment for as1 redirects into the folder view with the assignment id kept,
            // and that page shows the user as GUEST.
            guest.Get("/Home/RunAssignment?AssignmentId=as1");
            Assert.Equal("/decisions/Path?AssignmentID=as1", guest.Location);
            Assert.Contains("<span id=\"user\">GUEST</span>", guest.Get("/Path?AssignmentID=as1"));
        }

        /// <summary>
        /// Home renders the default folder f1 and links the root Reports; nested folders resolve by
        /// full path, /Id shows the folder id, and /Folder/f2 links to its /Id page.
        /// </summary>
        [Fact]
        public void HomeShowsTheStoredFolderTreeAndFoldersByPathAndById()
        {
            var browser = new Browser(host).SignIn("ann@example.com", "secret");
            string home = browser.Get("/");
            Assert.Contains("<h1>Designers</h1>", home);
            Assert.Contains("<a href=\"/decisions/Path/Reports\">Reports</a>", home);

            string forms = browser.Get("/Path/Designers/Forms");
            Assert.Contains("<h1>Forms</h1>", forms);
            Assert.Contains("<a href=\"/decisions/Path/Designers/Forms\">Forms</a>", forms);
            Assert.Contains("<p>Folder id: f3</p>", browser.Get("/Id/f3"));

            Assert.Contains("<a href=\"/decisions/Id/f2\">f2</a>", browser.Get("/Folder/f2"));
        }

        /// <summary>
        /// Runs without signing in, so every theme endpoint here answers anonymous requests.
        /// </summary>
        [Fact]
        public void ThemeCssLogoAndImagesComeFromTheStore()
        {
            var browser = new Browser(host);
            Assert.Equal("body { color: navy; }", browser.Get("/Theme/Css"));
            Assert.StartsWith("text/css", browser.ContentType);
            Assert.Equal("body { font-size: 20px; }", browser.Get("/Theme/MobileCss"));
            browser.Get("/Theme/GetLogo");
            Assert.Equal(PortalJobsHost.Png, Convert.ToBase64String(browser.Bytes));
            browser.Get("/js/ImageHandler.ashx?documentId=d1");
            Assert.Equal("image/png", browser.ContentType);
            Assert.Equal(PortalJobsHost.Png, Convert.ToBase64String(browser.Bytes));
            browser.Get("/Theme/Image?documentId=none");
            Assert.Equal(HttpStatusCode.NotFound, browser.Status);

            // Decisions is the theme read from App_Data/themes.json in Seed, not the Blue row; its
            // colours are rendered as rgba values and its header as a top-to-bottom gradient.
            string css = browser.Get("/Theme/Index?themeName=Decisions");
            Assert.Matches(@"body \{\s*background:\s*rgba\(255, 255, 255, 1\);\s*color: rgba\(34, 34, 34, 1\);\s*font-family: ""Arial""; font-size: 13px;", css);
            Assert.Matches(@"#header \{\s*background:\s*linear-gradient\(to bottom, rgba\(31, 78, 121, 1\) 0%, rgba\(46, 117, 182, 1\) 100%\);", css);
            Assert.StartsWith("text/css", browser.ContentType);
            // The IE variant writes the same gradient as hex: rgba 31, 78, 121 becomes #1f4e79 and
            // 46, 117, 182 becomes #2e75b6.
            Assert.Contains("filter: progid:DXImageTransform.Microsoft.gradient(startColorstr='#1f4e79', endColorstr='#2e75b6');", browser.Get("/Theme/IndexIE?themeName=Decisions"));
            Assert.Matches(@"form input\[type=submit\] \{\s*background:\s*linear-gradient", browser.Get("/Theme/IndexPortalLock?themeName=Decisions"));
        }

        /// <summary>
        /// An unknown controller and a failing action both get the common error page with the
        /// message upper-cased and HTML-encoded (quotes as &amp;#39;) and status 500, while an ajax
        /// request gets the plain exception text.
        /// </summary>
        [Fact]
        public void ErrorsShowTheCommonErrorPageOrAnAjaxAnswer()
        {
            var browser = new Browser(host).SignIn("ann@example.com", "secret");
            Assert.Contains("<p id=\"message\">THE CONTROLLER FOR PATH &#39;/DECISIONS/NOSUCH/PAGE&#39; WAS NOT FOUND", browser.Get("/NoSuch/Page"));
            Assert.Equal(HttpStatusCode.InternalServerError, browser.Status);

            Assert.Contains("<p id=\"message\">NO SERVICE CATALOG ITEM NONE</p>", browser.Get("/Action/ReorderItems?keys=none"));
            Assert.StartsWith("System.ArgumentException: No service catalog item none", browser.Get("/Action/ReorderItems?keys=none", ajax: true));
            Assert.Equal(HttpStatusCode.InternalServerError, browser.Status);

            // A random Guid makes the logged line unique, so the log check can only match this
            // run's entry.
            string message = "TypeError " + Guid.NewGuid().ToString("N");
            browser.Post("/HtmlPage/Page/ScriptErrorHandling", "exception=" + Uri.EscapeDataString(message));
            Assert.Equal(HttpStatusCode.OK, browser.Status);
            Assert.Contains("ERROR [Ajax Error] " + message, File.ReadAllText(Path.Combine(host.Root, "010_DecisionsWebMvcHost/logfile.log")));

            Assert.Contains("<dt>User</dt><dd>ann@example.com</dd>", browser.Get("/Action/SystemInformation"));
            Assert.Contains("<tr><td>Decisions.Web.Mvc.Host</td>", browser.Get("/HtmlPage/Page/ShowAssemblies"));
        }

        /// <summary>
        /// Keys are pipe-separated and each key's position becomes its CatalogItemOrder: s2|s1
        /// gives Phone 0 and Laptop 1; IndexOf &gt; 0 also proves Phone is present, and the whole
        /// page is the failure message.
        /// </summary>
        [Fact]
        public void ReorderItemsStoresTheNewOrderOfTheServiceCatalog()
        {
            var browser = new Browser(host).SignIn("ann@example.com", "secret");
            string catalog = browser.Get("/Action/ReorderItems?keys=s2|s1&componentId=c1");
            Assert.True(catalog.IndexOf("0 Phone") < catalog.IndexOf("1 Laptop") && catalog.IndexOf("0 Phone") > 0, catalog);
            // Whitespace is stripped from the stored JSON so the comparison doesn't depend on how
            // the store formats it.
            Assert.Contains("{\"Id\":\"s2\",\"EntityName\":\"Phone\",\"CatalogItemOrder\":0}", Regex.Replace(host.Stored("servicecatalog"), @"\s", ""));
        }

        /// <summary>
        /// No query answers 403; an error query answers 500 with error and description joined by a
        /// br tag, the + decoded as a space and &amp; encoded as &amp;amp;.
        /// </summary>
        [Fact]
        public void FacebookCallbackSignsInTheStoredFacebookUser()
        {
            var browser = new Browser(host);
            browser.Get("/FacebookCredentialsHandler.axd");
            Assert.Equal(HttpStatusCode.Forbidden, browser.Status);
            Assert.Equal("access_denied<br />Tom &amp; Jerry", browser.Get("/FacebookCredentialsHandler.axd?error=access_denied&error_description=Tom+%26+Jerry"));
            Assert.Equal(HttpStatusCode.InternalServerError, browser.Status);

            // A known code signs in its stored Facebook user and redirects to the portal root,
            // where the user shows as fb1.
            browser.Get("/FacebookCredentialsHandler.axd?code=c1");
            Assert.Equal("/decisions", browser.Location);
            Assert.Contains("<span id=\"user\">fb1</span>", browser.Get("/"));
        }

        /// <summary>
        /// A path whose last segment names no folder falls back to the home page with status 200
        /// instead of a not-found answer.
        /// </summary>
        [Fact]
        public void AFolderPathThatNamesNoFolderShowsHome()
        {
            var browser = new Browser(host).SignIn("ann@example.com", "secret");
            string home = browser.Get("/Path/Designers/NoSuch");
            Assert.Equal(HttpStatusCode.OK, browser.Status);
            Assert.Contains("<title>Home - Decisions</title>", home);
            Assert.Contains("<a href=\"/decisions/Path/Reports\">Reports</a>", home);
        }
    }
}

namespace WebMvcHost.Tests
{
    /// <summary>
    /// Calls the filter's OnFrameworkFault directly with a fresh ExceptionContext; code 30000 must
    /// set an HttpUnauthorizedResult and mark the exception handled, and 30002 must leave both
    /// unset.
    /// </summary>
    public class PlatformFaultTests
    {
        [Theory]
        [InlineData(30000, true)]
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
