using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Decisions.Silverlight.UI.Forms;
using Decisions.Web.Mvc.Host.Areas.HtmlPage.Models;
using Newtonsoft.Json.Linq;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Design.Flow.Service.Execution;
using TorveNor.Design.Form;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.StandIn;
using Welnotec.Components;
using Welnotec.Components.Page;
using Welnotec.Designers.Forms.Containers;
using Xunit;

namespace WebMvcHost.Tests
{
    /// <summary>The portal on its host (ports 19110/19111) over a data folder of its own: a folder with a
    /// stored page, and a flow showing two stored forms (the second on a background form).</summary>
    public sealed class PageFormHost : IDisposable
    {
        public const string BaseUri = "http://127.0.0.1:19110/decisions";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "pageform-" + Guid.NewGuid().ToString("N"));
        private readonly CookieContainer cookies = new CookieContainer();

        public PageFormHost()
        {
            PlatformStore.DataFolder = folder;
            PlatformStore.Table<Account>("accounts").Add(new Account { AccountID = "a1", EntityName = "admin@example.com", EmailAddress = "admin@example.com", CanUsePortal = true, IsActive = true });
            PlatformStore.Table<Credential>("credentials").Add(new Credential { AccountID = "a1", UserID = "admin@example.com", Password = "admin" });
            PlatformStore.Table<Folder>("folders").Add(new Folder { FolderID = "f-pages", EntityName = "Pages", DefaultPageName = "Main",
                Pages = new ViewPageData[] { new SilverlightPortalPage { ViewPageName = "Main", ConfigurationStorageID = "page-main", Order = 1 } } });
            Element("page-main", Page(Grid(new RichTextPart { RichText = "<b>Welcome</b>" }, new SilverTextBlock { Text = "Hello page" })));

            var name = new SilverTextBox { ComponentName = "NameBox", DataName = "Name", RequiredOnOutputs = new[] { "Submit" } };
            var form = Page(Grid(name, new SilverCheckBox { ComponentName = "Agree", DataName = "Agree" }, new SilverTimePicker { ComponentName = "Start", DataName = "Start" },
                new SilverCombo { ComponentName = "Color", StaticListItems = true, Items = new[] { "Red", "Green" }, SelectedItemDataName = "Color" },
                new SilverCSVEditor { ComponentName = "Sheet", DataName = "Sheet" }, new SilverButton { Text = "Send", OutcomePathName = "Submit" }));
            form["CustomRules"] = JToken.Parse(Encoding.UTF8.GetString(ObjectGraphSerializer.Serialize(new[] { new FormCustomRule { RuleId = "rule-not-bob", RuleType = "Mandatory",
                ApplyToControls = new[] { "NameBox" }, ValidationBreakText = "Bob may not send", Inputs = new[] { new FormCustomRuleInput { IName = "Who", InputType = FormCustomRuleInputType.FormElement, FormDataName = "Name" } } } })));
            form["VisibilityRules"] = JToken.Parse(Encoding.UTF8.GetString(ObjectGraphSerializer.Serialize(new[] { new FormVisibilityRule { RuleName = "AgreeShows", RuleId = "rule-agree",
                ApplyToControls = new[] { "Start" }, RuleInputs = new[] { new FormCustomRuleInput { IName = "Agree", InputType = FormCustomRuleInputType.FormElement, FormDataName = "Agree" } } } })));
            Element("form-1", form, Outcome("Submit", Data<string>("Name"), Data<bool>("Agree"), Data<TimeSpan>("Start"), Data<object>("Color")));
            var thanks = Page(Grid(new SilverTextBlock { Text = "Thanks" }, new SilverFileDownload { Text = "Receipt", DataName = "Receipt" }));
            thanks["FormBackgroundId"] = "form-bg";
            Element("form-2", thanks, Outcome("Done"));
            Element("form-bg", Page(Grid(new SilverTextBlock { Text = "Company background" })));

            PlatformStore.Table<FlowDefinition>("flows").Add(new FlowDefinition { FlowId = "flow-1", FormIds = new[] { "form-1", "form-2" } });
            PlatformStore.Table<RuleDefinition>("rules").Add(new RuleDefinition { RuleId = "rule-not-bob", DataName = "Who", Value = "Alice" });
            PlatformStore.Table<RuleDefinition>("rules").Add(new RuleDefinition { RuleId = "rule-agree", DataName = "Agree", Value = "True" });
            foreach (string table in new[] { "accounts", "credentials", "folders", "elements", "flows", "rules" })
                PlatformStore.Save(table);
            Script("start");
        }

        private static SilverGrid Grid(params SilverFormComponentBase[] children)
        {
            var grid = new SilverGrid { Columns = new[] { new SilverGridColumn { RequestedSize = 400 } }, Rows = children.Select(c => new SilverGridRow { RequestedSize = 40 }).ToArray() };
            for (int i = 0; i < children.Length; i++)
                grid.Children.Add(new SilverGridChildInfo(children[i], 0, 1, i, 1));
            return grid;
        }

        private static JObject Page(SilverGrid root)
        {
            return JObject.Parse(Encoding.UTF8.GetString(ObjectGraphSerializer.Serialize(new SilverlightPageViewModel { Root = root })));
        }

        private static DataDescription Data<T>(string name) { return new DataDescription((DecisionsNativeType)typeof(T), name, false, true); }

        private static OutcomeScenarioData Outcome(string path, params DataDescription[] data)
        {
            return new OutcomeScenarioData { OutcomePath = path, ScenarioName = path, OutputData = data };
        }

        private static void Element(string id, JObject definition, params OutcomeScenarioData[] outcomes)
        {
            PlatformStore.Table<StoredElement>("elements").Add(new StoredElement { Data = Encoding.UTF8.GetBytes(definition.ToString()),
                Registration = new ElementRegistration { ComponentRegistrationId = id, Name = id, OutcomeData = outcomes } });
        }

        public string Send(string method, string path, string body = null, string contentType = "application/x-www-form-urlencoded")
        {
            var request = (HttpWebRequest)WebRequest.Create(BaseUri + path);
            request.Method = method;
            request.CookieContainer = cookies;
            request.AllowAutoRedirect = false;
            if (body != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                request.ContentType = contentType;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
            }
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                    return reader.ReadToEnd();
            }
            catch (WebException e) when (e.Response != null)
            {
                using (var reader = new StreamReader(e.Response.GetResponseStream()))
                    return ((int)((HttpWebResponse)e.Response).StatusCode) + " " + reader.ReadToEnd();
            }
        }

        public string Get(string path) { return Send("GET", path); }

        public static string Form(IDictionary<string, string> values)
        {
            return string.Join("&", values.Select(v => Uri.EscapeDataString(v.Key) + "=" + Uri.EscapeDataString(v.Value)));
        }

        public void Dispose()
        {
            Script("stop");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        private void Script(string verb)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "scripts", "webhost.sh")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            var start = new ProcessStartInfo("bash", "scripts/webhost.sh " + verb + " 010_DecisionsWebMvcHost 19110 /decisions") { WorkingDirectory = root, UseShellExecute = false };
            start.EnvironmentVariables["TORVENOR_DATAFOLDER"] = folder;
            using (Process script = Process.Start(start))
            {
                script.WaitForExit();
                Assert.Equal(0, script.ExitCode);
            }
        }
    }
}
