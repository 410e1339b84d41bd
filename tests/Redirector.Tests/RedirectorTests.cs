/*
 * Checks the redirector's chooser page, its redirects of old URLs and its error handling through
 * RedirectorHost. Tests that change the host, by stopping its server or using another virtual
 * directory, build a host of their own. The rest share one ServedRedirector fixture because they
 * only send requests. The chooser is checked by finding a RedirectPortal call whose arguments are
 * the site address, a mobile flag, two fixed flags and the return address.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Xunit;

namespace Redirector.Tests
{
    /// <summary>Start and server down, each on a host of its own.</summary>
    public class RedirectorStartTests
    {
        [Fact]
        public void StartSetsUpTheClientsOnceFromTheServerConfiguration()
        {
            using (var host = new RedirectorHost(serverUp: true))
            {
                Assert.Equal(HttpStatusCode.OK, host.Get("/Default.aspx").StatusCode);
                host.StopServer();
                // Without an orgURL, the return address is empty.
                Assert.Contains(RedirectorTests.Script("False", ""), host.Text("/Default.aspx", RedirectorTests.Desktop));
            }
        }

        [Fact]
        public void ServerDownShowsTheErrorPage()
        {
            // With no configuration service, the app shows its error page instead of the chooser.
            using (var host = new RedirectorHost(serverUp: false))
                Assert.Contains("<p>local decisions server is down</p>", host.Text("/Default.aspx"));
        }

        [Fact]
        public void AtTheSiteRootTheChooserWritesTheSiteAddress()
        {
            // At the site root, the site address written is the scheme, host and port with no
            // path, unlike BaseUri.
            using (var host = new RedirectorHost(serverUp: true, vdir: "/"))
                Assert.Contains("RedirectPortal('http://127.0.0.1:18810','False','False','True','/Flows/x')", host.Text("/Default.aspx?orgURL=%2fFlows%2fx", RedirectorTests.Desktop));
        }
    }

    /// <summary>The other jobs on one host, its server up. The stored portal settings are
    /// App_Data/htmlportalsettings.json: HTML portal enabled, not preferred.</summary>
    public class RedirectorTests : IClassFixture<ServedRedirector>
    {
        /// <summary>
        /// A desktop agent, for which the mobile flag comes out False.
        /// </summary>
        internal const string Desktop = "Mozilla/5.0 (X11; Linux x86_64)";

        private readonly RedirectorHost host;

        public RedirectorTests(ServedRedirector host)
        {
            this.host = host;
        }

        /// <summary>
        /// For example, Script("False", "/Flows/x") gives
        /// RedirectPortal('BaseUri','False','False','True','/Flows/x') with BaseUri's value in
        /// place.
        /// </summary>
        internal static string Script(string mobile, string goToUri)
        {
            return "RedirectPortal('" + RedirectorHost.BaseUri + "','" + mobile + "','False','True','" + goToUri + "')";
        }

        private void AssertGoesToChooser(string path)
        {
            HttpResponseMessage response = host.Get(path);
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            // The original path comes back as orgURL with each slash written %2f, so /Flows/f1/run
            // expects orgURL=%2fFlows%2ff1%2frun.
            Assert.Equal("/decisions/Default.aspx?orgURL=" + path.Replace("/", "%2f"), response.Headers.Location.OriginalString);
        }

        [Fact]
        public void ChooserWritesRedirectPortalFromTheStoredSettings()
        {
            Assert.Contains(Script("False", "/Flows/x"), host.Text("/Default.aspx?orgURL=%2fFlows%2fx", Desktop));
        }

        [Fact]
        public void ChooserTellsMobileAgentsAndKeepsOnlyLocalReturnAddresses()
        {
            // Both iPad and Android Mobile agents set the mobile flag.
            Assert.Contains(Script("True", ""), host.Text("/Default.aspx", "Mozilla/5.0 (iPad; CPU OS 16_0 like Mac OS X)"));
            Assert.Contains(Script("True", ""), host.Text("/Default.aspx", "Mozilla/5.0 (Linux; Android 13) Mobile Safari/537.36"));
            // A full return address on this site is cut down to its path.
            Assert.Contains(Script("False", "/Flows/y"), host.Text("/Default.aspx?orgURL=" + WebUtility.UrlEncode(RedirectorHost.BaseUri + "/Flows/y"), Desktop));
            // A direct request for another page shows the chooser with that page's own path as the
            // return address.
            Assert.Contains(Script("False", "/Director.aspx"), host.Text("/Director.aspx", Desktop));
            // Return addresses starting with two slashes, a slash and a backslash, or a scheme all
            // come back empty, so only paths on this site are kept.
            Assert.Contains(Script("False", ""), host.Text("/Default.aspx?orgURL=%2f%2fevil.example%2fx", Desktop));
            Assert.Contains(Script("False", ""), host.Text("/Default.aspx?orgURL=%2f%5cevil.example", Desktop));
            Assert.Contains(Script("False", ""), host.Text("/Default.aspx?orgURL=http%3a%2f%2fevil.example%2fx", Desktop));
        }

        [Fact]
        public void OldServiceUrlsRedirectToTheChooser()
        {
            // Old service URLs, with or without further path segments, each get a 302 to the
            // chooser.
            foreach (string path in new[] { "/Flows/f1/run", "/RunService/Test/Folder/GetTime", "/PostDataToFlow/f1", "/LoginUserAndGetSessionId", "/DescribeService" })
                AssertGoesToChooser(path);
        }

        [Fact]
        public void MissingOrForbiddenPagesGoToTheChooserOtherErrorsToTheErrorPage()
        {
            // A missing page and the forbidden config file both go to the chooser rather than
            // giving 404 or 403.
            AssertGoesToChooser("/Missing.aspx");
            AssertGoesToChooser("/Web.config");
            // A post with an unreadable view state fails inside the page, which gives a 500 naming
            // HttpUnhandledException instead of a redirect.
            var badViewState = new FormUrlEncodedContent(new Dictionary<string, string> { { "__VIEWSTATE", "not-a-view-state" } });
            HttpResponseMessage failed = host.Send(HttpMethod.Post, "/Default.aspx", content: badViewState);
            Assert.Equal(HttpStatusCode.InternalServerError, failed.StatusCode);
            Assert.Contains("HttpUnhandledException", RedirectorHost.Body(failed));
        }
    }
}
