/*
 * Drives the HTML portal's page, form and flow endpoints over HTTP against one seeded
 * PageFormHost, shared by every test in the class. The host stores each page and form as JSON made
 * by serializing a grid of components, registers flows as ordered lists of form ids, and seeds
 * flow sessions whose tracking ids let tests resume a run at a known step. Tests render a page or
 * start a flow, then scrape hidden fields out of the returned HTML with regular expressions:
 * _formId, the tracking ids and per-field converter values. They post these back through
 * ContinueFlow and check the next form's markup or the data the store kept for the run. Send
 * returns error answers as "CODE body" instead of failing, so tests can assert on 404s and
 * validation errors. Each test that submits form-inputs gets its own seeded run (ft-in1 to
 * ft-in4), because the store is shared.
 */
using System;
using System.IO;
using System.Collections.Generic;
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
using TorveNor.Data.DataTypes;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Services.Approvals;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.Document;
using TorveNor.ServiceLayer.Services.FileReference;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Services.Image;
using TorveNor.ServiceLayer.Services.KnowledgeBase;
using TorveNor.ServiceLayer.Services.ServiceCatalog;
using TorveNor.ServiceLayer.Services.Tagging;
using TorveNor.StandIn;
using Welnotec.Components;
using Welnotec.Components.OpenURLComponents;
using Welnotec.Components.Page;
using Welnotec.Components.Page.ActionButtons;
using Welnotec.Components.Page.FolderData;
using Welnotec.Components.Page.KnowledgeBase;
using Welnotec.Components.Page.Logging;
using Welnotec.Components.Page.Resources;
using Welnotec.Components.Page.ServiceCatalog;
using Welnotec.Components.Page.Tagging;
using Welnotec.Designers.Flows.Executioner;
using Welnotec.Designers.Forms.Containers;
using Xunit;

namespace WebMvcHost.Tests
{
    /// <summary>The portal at /decisions on port 19110, signed in as admin@example.com, over a folder with a stored page,
    /// and a flow showing two stored forms (the second on a background form); an error answer reads "CODE body".</summary>
    public sealed class PageFormHost : PortalHost
    {
        /// <summary>
        /// The base host receives port 19110, the /decisions path and a settings string naming two
        /// more ports.
        /// </summary>
        public PageFormHost() : base(19110, "/decisions", "HttpEndpointPort=19112 WatcherSocketPort=19113", true) { }

        /// <summary>
        /// Seeds everything the tests reach by id. Each form is stored as an element whose data is
        /// the page JSON, so keys added to that JSON (CustomRules, VisibilityRules,
        /// FormBackgroundId) are stored with it.
        /// </summary>
        protected override void Seed()
        {
            Rows("accounts", new Account { AccountID = "a1", EntityName = "admin@example.com", EmailAddress = "admin@example.com", CanUsePortal = true, IsActive = true });
            Rows("credentials", new Credential { AccountID = "a1", UserID = "admin@example.com", Password = "admin" });
            // Main, the default page of f-pages, points at the stored element page-main, which
            // Index and the start-up popup render.
            Rows("folders", new Folder { FolderID = "f-pages", EntityName = "Pages", DefaultPageName = "Main",
                Pages = new ViewPageData[] { new SilverlightPortalPage { ViewPageName = "Main", ConfigurationStorageID = "page-main", Order = 1 } } });
            // The label is the component the mobile rendering leaves out; the rich text and the
            // text block appear in both renderings.
            Element("page-main", Page(Grid(new RichTextPart { RichText = "<b>Welcome</b>" }, new SilverTextBlock { Text = "Hello page" }, new SilverLabel { Text = "Desk only" })));

            // RequiredOnOutputs makes Name mandatory for the Submit outcome. That is why a first
            // submit without a name comes back as a handleError for NameBox.
            var name = new SilverTextBox { ComponentName = "NameBox", DataName = "Name", RequiredOnOutputs = new[] { "Submit" } };
            // form-1, the first form of flow-1, holds one component for each converter the submit
            // tests post through. FileOutputType picks FileData for Receipt and FileReference for
            // Scan, and Scans is a multi-upload of references.
            var form = Page(Grid(name, new SilverCheckBox { ComponentName = "Agree", DataName = "Agree" }, new SilverTimePicker { ComponentName = "Start", DataName = "Start" },
                new SilverCombo { ComponentName = "Color", StaticListItems = true, Items = new[] { "Red", "Green" }, SelectedItemDataName = "Color" },
                new SilverCSVEditor { ComponentName = "Sheet", DataName = "Sheet" }, new SilverFileUpload { ComponentName = "File", DataName = "Receipt", OutputType = SilverFileUpload.FileOutputType.FileData },
                new ApprovalChainEditor { ComponentName = "Chain", DataName = "Approvals" }, new SilverButton { Text = "Send", OutcomePathName = "Submit" },
                new SilverCheckBoxList { ComponentName = "Drinks", StaticListItems = true, Items = new[] { "Tea", "Coffee" }, SelectedItemDataName = "Drinks" },
                new SilverFileUpload { ComponentName = "Scan", DataName = "Scan", OutputType = SilverFileUpload.FileOutputType.FileReference },
                new SilverMultiFileUpload { ComponentName = "Scans", DataName = "Scans", MultiOutputType = SilverMultiFileUpload.MultiFileOutputType.FileReference }));
            // Rules travel as serialized JSON on the page definition. This rule feeds the Name
            // field to rule-not-bob as input Who, compares it with the rule value seeded below,
            // and on failure shows its break text against NameBox.
            form["CustomRules"] = JToken.Parse(Encoding.UTF8.GetString(ObjectGraphSerializer.Serialize(new[] { new FormCustomRule { RuleId = "rule-not-bob", RuleType = "Mandatory",
                ApplyToControls = new[] { "NameBox" }, ValidationBreakText = "Bob may not send", Inputs = new[] { new FormCustomRuleInput { IName = "Who", InputType = FormCustomRuleInputType.FormElement, FormDataName = "Name" } } } })));
            // A visibility rule over Start, driven by Agree and compared by rule-agree with True.
            form["VisibilityRules"] = JToken.Parse(Encoding.UTF8.GetString(ObjectGraphSerializer.Serialize(new[] { new FormVisibilityRule { RuleName = "AgreeShows", RuleId = "rule-agree",
                ApplyToControls = new[] { "Start" }, RuleInputs = new[] { new FormCustomRuleInput { IName = "Agree", InputType = FormCustomRuleInputType.FormElement, FormDataName = "Agree" } } } })));
            // The outcome's data descriptions give each posted field its type; for example, Start
            // is a TimeSpan, so 01:02:03 is stored as a time.
            Element("form-1", form, Outcome("Submit", Data<string>("Name"), Data<bool>("Agree"), Data<TimeSpan>("Start"), Data<object>("Color"), Data<FileData>("Receipt"), Data<ApprovalChain>("Approvals"),
                Data<object>("Drinks"), Data<FileReference>("Scan"), Data<FileReference>("Scans")));
            // form-2 follows form-1. Its downloads read Receipt, Scan and Scans from the run's
            // data, except Terms, whose file is static.
            var thanks = Page(Grid(new SilverTextBlock { Text = "Thanks" }, new SilverFileDownload { Text = "Receipt", DataName = "Receipt" },
                new SilverMultiFileDownload { Text = "Terms", StaticInput = true, FileDatas = new[] { new FileData { FileName = "terms.txt", Contents = Encoding.UTF8.GetBytes("be nice") } } },
                new SilverFileDownload { Text = "Scan", DataName = "Scan" }, new SilverMultiFileDownload { Text = "Scans", DataName = "Scans" }));
            // Names form-bg as the background, which the test expects drawn before the form, so
            // its text comes first in the HTML.
            thanks["FormBackgroundId"] = "form-bg";
            Element("form-2", thanks, Outcome("Done"));
            Element("form-bg", Page(Grid(new SilverTextBlock { Text = "Company background" })));
            // Gives form-bg, the element just added, the PNG preview image. form-1 has none, so
            // its preview redirects to the placeholder.
            PlatformStore.Table<StoredElement>("elements").Last().PreviewImage = Png;
            // Two forms, each on the other as its background.
            var loopA = Page(Grid(new SilverTextBlock { Text = "Loop A" }));
            var loopB = Page(Grid(new SilverTextBlock { Text = "Loop B" }));
            // Each form names the other as its background. The loop test expects Loop B before
            // Loop A in form-loop-a's answer, so that answer must finish and contain both texts.
            loopA["FormBackgroundId"] = "form-loop-b";
            loopB["FormBackgroundId"] = "form-loop-a";
            Element("form-loop-a", loopA);
            Element("form-loop-b", loopB);
            // doc-1's file contents are what ChatDocumentDownload returns.
            Rows("documents", new StoredDocument { Document = new Document { DocumentID = "doc-1" }, File = new FileData { FileName = "notes.txt", FileType = "text/plain", Contents = Encoding.UTF8.GetBytes("chat notes") } });

            // flow-1 shows form-1 and then form-2.
            Rows("flows", new FlowDefinition { FlowId = "flow-1", FormIds = new[] { "form-1", "form-2" } });
            // An inline-edit grid that takes its rows from People and sends edited rows out as
            // Kept; Save is the outcome that carries Kept.
            Element("form-grid", Page(Grid(new SilverDynamicDataGrid { ComponentName = "People", InputDataName = "People", DataName = "Kept", GridMode = GridMode.InlineEdit,
                Type = (DecisionsNativeType)typeof(ApproverInfo) }, new SilverButton { OutcomePathName = "Save" })), Outcome("Save", Data<ApproverInfo[]>("Kept")));
            Element("form-start", Page(Grid(new SilverTextBlock { Text = "Review the people" })), Outcome("Next"));
            Rows("flows", new FlowDefinition { FlowId = "flow-grid", FormIds = new[] { "form-start", "form-grid" } });
            // Run ft-grid of flow-grid sits at form-start with two approvers in People, so posting
            // Next from form-start shows them in the grid.
            Rows("flowsessions", new FlowSession { FlowTrackingId = "ft-grid", FlowId = "flow-grid", StepTrackingId = "st-grid",
                Data = new[] { new DataPair("People", new[] { new ApproverInfo { Name = "ann" }, new ApproverInfo { Name = "bo" } }) } });
            // flow-colors has no forms. Its Items output is the list CommonComboDataFromFlow
            // renders.
            Rows("flows", new FlowDefinition { FlowId = "flow-colors", Outputs = new[] { new DataPair("Items", new[] { "Red", "Blue" }) } });
            // img-1's three bytes are what ImageFolderGetImg must return byte for byte.
            Rows("images", new StoredImage { Id = "img-1", Data = new byte[] { 0xFF, 0xD8, 0xFF } });
            Rows("rules", new RuleDefinition { RuleId = "rule-not-bob", DataName = "Who", Value = "Alice" });
            Rows("rules", new RuleDefinition { RuleId = "rule-agree", DataName = "Agree", Value = "True" });

            // A folder whose page holds one page part of each kind, with the folder's data, documents, articles and image.
            Rows("folders", new Folder { FolderID = "f-parts", EntityName = "Parts", FolderData = new[] { new DataPair("FirstName", "Ann"), new DataPair("City", "Oslo"),
                new DataPair("Notes", "old notes"), new DataPair("Mood", "happy"), new DataPair("Due", "2026-12-05T10:00:00") }, Pages = new ViewPageData[] { new SilverlightPortalPage { ViewPageName = "Parts", ConfigurationStorageID = "page-parts" } } });
            // One instance of each page part, reading f-parts' folder data. DynamicImage picks the
            // pair whose ValueToMatch equals Mood, so happy selects bytes 1, 2, 3, which
            // base64-encode to AQID.
            Element("page-parts", Page(Grid(new FolderDataTextBlock { DataName = "City" }, new FolderDataTextBoxPart { DataName = "Notes" }, new FolderDataSaveButtonPart { Text = "Save" },
                new DynamicImage { DataName = "Mood", ImageValuePairs = new[] { new ImageValuePair { ValueToMatch = "sad", ImageData = new byte[] { 0 } }, new ImageValuePair { ValueToMatch = "happy", ImageData = new byte[] { 1, 2, 3 } } } },
                new RunFlowButton { Text = "Start", FlowId = "flow-1" }, new FlowRunSilverPart { FlowId = "flow-1" }, new AccountInfoSilverPart(), new AddDocumentPart(),
                new AddCommentPart { ShowComments = ShowCommentsOptions.QuickComment }, new KnowledgeBasePart(), new LogViewerPart { Title = "Log" },
                new ImagePart { Image = new ImageInfo { ImageType = ImageInfoType.StoredImageId, ImageId = "img-1" } }, new ImageViewerSilverPart(),
                new FolderDataSilverPart { DataName = "FirstName" }, new FolderDataRichTextBoxPart { DataName = "Notes" }, new FolderDataDateTimePart { DataName = "Due" },
                new RunFlow { Text = "Run", FlowId = "flow-1" }, new RunReportSettingsFlow { Text = "Settings", FlowId = "flow-1" }, new RunReportButton { Text = "Report", ReportId = "r-1" },
                new RunFolderActionButton { Text = "Pages", FolderId = "f-pages", PageName = "Main" }, new ServiceCatalogPart(), new MultipleCategoryServiceCatalog { UseCompactStyle = true },
                new OpenURL { Text = "Site", Url = "http://127.0.0.1/site" }, new ContactInfoSilverPart(), new CompactTagsPart(), new TagBrowser(), new IncrementalSearchPart(),
                new OpenChatPart(), new ResourcesViewer { Title = "Resources", EntitiesReportId = "r-1" })));
            // The catalog item the service catalog parts list for f-parts.
            Rows("servicecatalog", new ServiceCatalogItem { Id = "sc-parts", FolderId = "f-parts", EntityName = "Order a laptop" });
            // doc-parts is listed by its name Plan. The PNG under id f-parts.image is expected in
            // the page as a base64 image.
            Rows("documents", new StoredDocument { Document = new Document { DocumentID = "doc-parts", DocumentName = "Plan", EntityFolderID = "f-parts" } },
                new StoredDocument { Document = new Document { DocumentID = "f-parts.image", EntityFolderID = "f-parts" }, File = new FileData { FileName = "a.png", Contents = Png } });
            // The article the knowledge base part lists for f-parts.
            Rows("knowledgebase", new KnowledgeBaseResult { Id = "kb-parts", Title = "How to plan", ItemType = "Article", FolderId = "f-parts" });
            // Silverlight pages allowed: a page asked for as "<name>_SL" embeds the Silverlight portal's page.
            Rows("htmlportalsettings", new TorveNor.ServiceLayer.Services.Portal.HTMLPortalSettings { EnableHtmlPortal = true, ShowSilverLight = true });
            // A running flow at a stored form; a page of two stacks; a form whose ruled field bears its component's name.
            Rows("flowsessions", new FlowSession { FlowTrackingId = "ft-form", FlowId = "flow-1", StepTrackingId = "st-form", Data = new[] { new DataPair("Name", "Carol") } });
            // The stacks and their children are given fixed sizes; the test checks only that each
            // stack's children appear in order.
            var across = new SilverHorizontalStack { RequestedWidth = 300, RequestedHeight = 40 };
            var down = new SilverVerticalStack { RequestedWidth = 300, RequestedHeight = 100 };
            foreach (string text in new[] { "East", "West" })
                across.Children.Add(new SilverStackChildInfo(new SilverTextBlock { Text = text, RequestedWidth = 100 }));
            foreach (string text in new[] { "North", "South" })
                down.Children.Add(new SilverStackChildInfo(new SilverTextBlock { Text = text, RequestedHeight = 30 }));
            // page-stacks is reached as the default page of folder f-stacks.
            Element("page-stacks", Page(Grid(across, down)));
            Rows("folders", new Folder { FolderID = "f-stacks", EntityName = "Stacks", DefaultPageName = "Stacks",
                Pages = new ViewPageData[] { new SilverlightPortalPage { ViewPageName = "Stacks", ConfigurationStorageID = "page-stacks", Order = 1 } } });
            // A second form carrying a rule, this one bound to the Dept component by name through
            // ApplyToControls.
            var dept = Page(Grid(new SilverTextBox { ComponentName = "Dept", DataName = "Dept" }, new SilverTextBox { ComponentName = "NoteBox", DataName = "Note" }));
            dept["CustomRules"] = JToken.Parse(Encoding.UTF8.GetString(ObjectGraphSerializer.Serialize(new[] { new FormCustomRule { RuleId = "rule-dept", RuleType = "Mandatory",
                ApplyToControls = new[] { "Dept" }, ValidationBreakText = "Only Sales", Inputs = new[] { new FormCustomRuleInput { IName = "Dept", InputType = FormCustomRuleInputType.FormElement, FormDataName = "Dept" } } } })));
            Element("form-dept", dept, Outcome("Submit", Data<string>("Dept"), Data<string>("Note")));
            Rows("rules", new RuleDefinition { RuleId = "rule-dept", DataName = "Dept", Value = "Sales" });
            // flow-kinds: a first form with a wizard Next button, then a form of buttons, links, display components and containers.
            Element("form-k1", Page(Grid(new SilverTextBox { ComponentName = "NotesBox", DataName = "Notes" }, new SilverTextBox { ComponentName = "DoneBox", DataName = "Done" },
                new SilverWizardNextButton { OutcomePathName = "Onward", NextCaption = "Go on" })), Outcome("Onward", Data<string>("Notes"), Data<string>("Done")));
            // InitialPercent 40 gives the top pane 40% and the bottom pane the remaining 60%.
            var tall = new SilverSplitPanelVertical { InitialPercent = 40 };
            tall.Children.Add(new SilverSplitPanelChildInfo(1, new SilverTextBlock { Text = "Top pane" }));
            tall.Children.Add(new SilverSplitPanelChildInfo(2, new SilverTextBlock { Text = "Bottom pane" }));
            // Only the second pane is filled, so the first renders empty; each pane gets 50%.
            var wide = new SilverSplitPanelHorizontal();
            wide.Children.Add(new SilverSplitPanelChildInfo(2, new SilverTextBlock { Text = "Right pane" }));
            var wizard = new SilverWizardPanel();
            // 5 and 15 become the child's left and top offsets in pixels.
            wizard.Children.Add(new SilverWizardChildInfo(new SilverTextBlock { Text = "Wizard text" }, 5, 15));
            var scroll = new SilverScrollBox();
            scroll.Children.Add(new SilverScrollBoxChildInfo(new SilverTextBlock { Text = "Scrolled text" }));
            // form-k2's Previous button returns to form-k1. The URL button is relative to the base
            // URL, so its link starts with /decisions and opens the f-pages page.
            Element("form-k2", Page(Grid(new SilverPreviousButton { Text = "Back" }, new SilverRichTextDisplay { DataName = "Notes" }, new SilverProgress { DataName = "Done", Max = 100 },
                new SilverCurrentUser(), new SilverButtonOpenURL { Text = "Home", URL = "HtmlPage/Page/Index?folderId=f-pages&isSLPage=false", RelativeToBaseURL = true },
                new SilverStartFlowHyperLinkButton { Text = "Again", FlowType = StartFlowType.Pick, FlowID = "flow-1" }, tall, wide, wizard, scroll)), Outcome("Done"));
            Rows("flows", new FlowDefinition { FlowId = "flow-kinds", FormIds = new[] { "form-k1", "form-k2" } });
            // The inputs form: four runs of flow-inputs (ft-in1..4) at its first form, with the data the inputs show; a form after it keeps the run.
            Element("form-inputs", Page(Grid(new SilverNumberBox { ComponentName = "Count", DataName = "Count", Maximum = 100, RequiredOnOutputs = new[] { "Send" } },
                new SilverSlider { ComponentName = "Level", DataName = "Level", Max = 10 }, new SilverDateTimePicker { ComponentName = "Due", DataName = "Due" },
                new SilverCalendar { ComponentName = "Day", DataName = "Day" },
                new SilverAutoCompleteBox { ComponentName = "City", StaticListItems = true, InputItems = new[] { "Oslo", "Rome" }, SelectedItemsDataName = "City" },
                new SilverRadioButtonList { ComponentName = "Size", InputDataName = "Sizes", SelectedItemDataName = "Size" },
                new SilverSortableCheckBoxList { ComponentName = "Steps", StaticListItems = true, Items = new[] { "Plan", "Build", "Ship" }, SelectedItemDataName = "Order" },
                new SilverCheckBox { ComponentName = "Maybe", DataName = "Maybe", IsThreeState = true }, new SilverRichTextBox { ComponentName = "Notes", DataName = "Notes" },
                new SilverCompactTag { ComponentName = "Tags", DataName = "Tags", OutPutDataType = CompactTagOutputType.TagsData }, new SilverCompactTag { ComponentName = "Labels", DataName = "Labels" },
                new SilverPropertyGrid { ComponentName = "Approver", InputDataName = "Approver", OutputDataName = "EditedApprover" },
                new SilverWizardPropertyGrid { ComponentName = "Wizard", InputDataFrom = DataFrom.ContextProviderId, ContextProviderIdDataName = "Ctx", OutputDataName = "Edited" },
                new SilverContactEditor { ComponentName = "Contacts", DataName = "Who" },
                new SilverEntityViewer { ComponentName = "Entity", StaticEntityType = true, EntityTypeName = "Account", EntityIdDataName = "Who" },
                new SilverTimeline { Steps = new[] { "Plan", "Build" }, CurrentStep = "Build" }, new SilverButton { Text = "Send", OutcomePathName = "Send" })),
                Outcome("Send", Data<decimal>("Count"), Data<double>("Level"), Data<DateTime>("Due"), Data<DateTime>("Day"), Data<string>("City"), Data<object>("Size"),
                    Data<string[]>("Order"), Data<bool>("Maybe"), Data<string>("Notes"), Data<TagData[]>("Tags"), Data<string>("Labels"), Data<ApproverInfo>("EditedApprover"), Data<ApproverInfo>("Edited")));
            // flow-inputs runs form-start, form-inputs, then form-start again. A successful Send
            // therefore shows form-start, which tests use to tell success from a validation
            // answer.
            Rows("flows", new FlowDefinition { FlowId = "flow-inputs", FormIds = new[] { "form-start", "form-inputs", "form-start" } });
            // ctx-1 is the editing context the wizard property grid reads through the run's Ctx
            // value.
            Rows("editcontexts", new EditContext { Id = "ctx-1", Value = new DataPair("Input", new ApproverInfo { Name = "cy" }) });
            // Four identically seeded runs, one per test that submits form-inputs, so no test sees
            // another's changes.
            for (int run = 1; run <= 4; run++)
                Rows("flowsessions", new FlowSession { FlowTrackingId = "ft-in" + run, FlowId = "flow-inputs", StepTrackingId = "st-in" + run, Data = new[] { new DataPair("Count", 12.5m),
                    new DataPair("Due", new DateTime(2026, 12, 24, 10, 30, 0)), new DataPair("Sizes", new[] { "S", "M", "L" }), new DataPair("Size", "M"), new DataPair("Order", new[] { "Build" }),
                    new DataPair("Maybe", false), new DataPair("Notes", "<i>old</i>"), new DataPair("Tags", new[] { new TagData { Tag = "red" } }),
                    new DataPair("Approver", new ApproverInfo { Name = "ed" }), new DataPair("Ctx", "ctx-1"), new DataPair("Who", "a1") } });
        }

        /// <summary>A 48x48 PNG image.</summary>
        public static readonly byte[] Png = PngImage();

        /// <summary>
        /// Draws a blank 48x48 bitmap and encodes it as PNG in memory. The image tests compare
        /// against these bytes and scale its preview down to 20x20.
        /// </summary>
        private static byte[] PngImage()
        {
            using (var image = new System.Drawing.Bitmap(48, 48))
            using (var stream = new MemoryStream())
            {
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>The data the running flows have gathered, as the store keeps it.</summary>
        public string FlowSessions() { return Stored("flowsessions"); }

        /// <summary>
        /// Lays the components out in a single column 400 wide, with one row 40 high per child,
        /// placing child i in row i of column 0.
        /// </summary>
        internal static SilverGrid Grid(params SilverFormComponentBase[] children)
        {
            var grid = new SilverGrid { Columns = new[] { new SilverGridColumn { RequestedSize = 400 } }, Rows = children.Select(c => new SilverGridRow { RequestedSize = 40 }).ToArray() };
            for (int i = 0; i < children.Length; i++)
                grid.Children.Add(new SilverGridChildInfo(children[i], 0, 1, i, 1));
            return grid;
        }

        /// <summary>
        /// Serializes a page model rooted at the grid and parses it back, so callers can add keys
        /// such as CustomRules before storing it.
        /// </summary>
        internal static JObject Page(SilverGrid root)
        {
            return JObject.Parse(Encoding.UTF8.GetString(ObjectGraphSerializer.Serialize(new SilverlightPageViewModel { Root = root })));
        }

        /// <summary>
        /// T is cast to the platform's native type, so Data&lt;TimeSpan&gt;("Start") types the
        /// Start field as TimeSpan.
        /// </summary>
        private static DataDescription Data<T>(string name) { return new DataDescription((DecisionsNativeType)typeof(T), name, false, true); }

        /// <summary>
        /// The scenario name is the path followed by " scenario"; for example, Submit gives "Submit
        /// scenario".
        /// </summary>
        private static OutcomeScenarioData Outcome(string path, params DataDescription[] data)
        {
            return new OutcomeScenarioData { OutcomePath = path, ScenarioName = path + " scenario", OutputData = data };
        }

        /// <summary>
        /// Stores the page JSON as UTF-8 bytes with a registration whose id and name are both the
        /// given id. Forms and pages are requested by that id.
        /// </summary>
        private static void Element(string id, JObject definition, params OutcomeScenarioData[] outcomes)
        {
            Rows("elements", new StoredElement { Data = Encoding.UTF8.GetBytes(definition.ToString()),
                Registration = new ElementRegistration { ComponentRegistrationId = id, Name = id, OutcomeData = outcomes } });
        }

        /// <summary>
        /// Sends through the shared browser. On a status of 400 or more it prefixes the code and a
        /// space, so a missing folder yields "404 " followed by the body. The desktop user agent
        /// and the form content type can be overridden, as the mobile and upload tests do.
        /// </summary>
        public string Send(string method, string path, string body = null, string contentType = "application/x-www-form-urlencoded", string userAgent = "Mozilla/5.0 (X11; Linux x86_64)")
        {
            string answer = Browser.Send(method, path, body, contentType, userAgent);
            return (int)Browser.Status >= 400 ? (int)Browser.Status + " " + answer : answer;
        }

        public string Get(string path) { return Send("GET", path); }

        /// <summary>
        /// Returns the answer's raw bytes without any status check, for images.
        /// </summary>
        public byte[] Bytes(string path)
        {
            Browser.Get(path);
            return Browser.Bytes;
        }

        /// <summary>
        /// Percent-encodes each key and value and joins them into an urlencoded form body, in the
        /// dictionary's enumeration order.
        /// </summary>
        public static string Form(IDictionary<string, string> values)
        {
            return string.Join("&", values.Select(v => Uri.EscapeDataString(v.Key) + "=" + Uri.EscapeDataString(v.Value)));
        }
    }

    /// <summary>Pages, forms and flows over HTTP: rendering, submits and rules, editors, the CSV editor and file uploads.</summary>
    public class PageFormJobsTests : IClassFixture<PageFormHost>
    {
        /// <summary>
        /// A phone user agent that makes the server answer with the mobile rendering.
        /// </summary>
        private const string Iphone = "Mozilla/5.0 (iPhone; CPU iPhone OS 12_0 like Mac OS X) Mobile/15E148";
        private readonly PageFormHost host;

        public PageFormJobsTests(PageFormHost host) { this.host = host; }

        /// <summary>
        /// Returns the first capture group of the first match. When nothing matches it returns an
        /// empty string, so a missing hidden field is posted as empty instead of throwing.
        /// </summary>
        private static string Field(string html, string pattern) { return Regex.Match(html, pattern).Groups[1].Value; }

        /// <summary>A new run of flow-1 at its first form: the posted fields of that form.</summary>
        private Dictionary<string, string> StartForm(out string html)
        {
            // Each call starts a new run of flow-1 with new tracking ids. The outcome is fixed to
            // Submit and no field values are included yet.
            html = host.Get("/HtmlPage/Form/ExecuteRunFlowAction?ElementId=flow-1");
            return new Dictionary<string, string>
            {
                ["_formId"] = Field(html, "name=\"_formId\" value=\"([^\"]*)\""),
                ["_flowTrackingId"] = Field(html, "name=\"_flowTrackingId\" value=\"([^\"]*)\""),
                ["_flowStepTrackingId"] = Field(html, "name=\"_flowStepTrackingId\" value=\"([^\"]*)\""),
                ["_outcomePath"] = "Submit"
            };
        }

        /// <summary>
        /// Posts the fields as a form body to ContinueFlow. The answer is the next form, a
        /// handleError script, or a "CODE body" error.
        /// </summary>
        private string Submit(Dictionary<string, string> fields) { return host.Send("POST", "/HtmlPage/Form/ContinueFlow", PageFormHost.Form(fields)); }

        /// <summary>Posts a form's tracking fields with the outcome and the values given (name, value, ...): the answer.</summary>
        private string Continue(string form, string outcome, params string[] values)
        {
            // Tracking fields come from the given form's HTML, then the name/value pairs are
            // added, overriding any field with the same name. values must come in pairs, since the
            // value is read at i + 1.
            var fields = new Dictionary<string, string> { ["_outcomePath"] = outcome };
            foreach (string name in new[] { "_formId", "_flowTrackingId", "_flowStepTrackingId" })
                fields[name] = Field(form, "name=\"" + name + "\" value=\"([^\"]*)\"");
            for (int i = 0; i < values.Length; i += 2)
                fields[values[i]] = values[i + 1];
            return Submit(fields);
        }

        /// <summary>A new run of flow-kinds, past its first form through the outcome of its Next button: the second form.</summary>
        private string KindsForm()
        {
            string first = host.Get("/HtmlPage/Form/ExecuteRunFlowAction?ElementId=flow-kinds");
            // Finds the Next button's outcome by its caption and fills Notes and Done, so the
            // second form's rich text and progress bar have values.
            return Continue(first, Field(first, "name=\"_outcomePath\" value=\"([^\"]*)\">Go on<"), "Notes", "<i>Checked</i>", "Done", "40");
        }

        /// <summary>Run N of flow-inputs, its first form shown, moved on to its inputs form: the form, and the fields a browser posts for it unchanged
        /// (its hidden, text, number, range and date inputs) with the outcome Send.</summary>
        private Dictionary<string, string> InputsForm(int run, out string html)
        {
            // Shows form-start, then posts Next with the seeded run's tracking ids, which moves
            // that run on to form-inputs.
            host.Get("/HtmlPage/Page/DisplayForm?formId=form-start");
            html = Submit(new Dictionary<string, string> { ["_formId"] = "form-start", ["_flowTrackingId"] = "ft-in" + run, ["_flowStepTrackingId"] = "st-in" + run, ["_outcomePath"] = "Next" });
            // Collects the name and HTML-decoded value of every input whose type is not radio or
            // checkbox, leaving the choices for the test to set. A repeated name would make
            // ToDictionary throw.
            var fields = Regex.Matches(html, "<input type=\"(?!radio|checkbox)[^\"]*\" name=\"([^\"]*)\" value=\"([^\"]*)\"").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            fields["_outcomePath"] = "Send";
            return fields;
        }

        /// <summary>The data run N of flow-inputs has gathered, with the types the store keeps.</summary>
        private Dictionary<string, object> InputsData(int run)
        {
            // Single throws if the run is missing or stored twice. Values keep the types the store
            // holds, so the tests compare them typed.
            return host.Table<FlowSession>("flowsessions").Single(s => s.FlowTrackingId == "ft-in" + run).Data.ToDictionary(p => p.Name, p => p.OutputValue);
        }

        [Fact]
        public void RendersTheStoredPageAndItsMobileVariant()
        {
            // The desktop rendering of f-pages' default page.
            string page = host.Get("/HtmlPage/Page/Index?folderId=f-pages&isSLPage=false");
            Assert.Contains("<b>Welcome</b>", page);
            Assert.Contains("<span class=\"silver-text\">Hello page</span>", page);
            Assert.Contains("<table class=\"silver-grid\">", page);

            // With the phone user agent, the page comes back as a bare html-page fragment, text
            // blocks become paragraphs marked mobile, and the label is dropped.
            string mobile = host.Send("GET", "/HtmlPage/Page/Index?folderId=f-pages&isSLPage=false", userAgent: Iphone);
            Assert.StartsWith("<div class=\"html-page\"", mobile);
            Assert.Contains("<p class=\"silver-text mobile\">Hello page</p>", mobile);
            Assert.Contains("Desk only", page);
            Assert.DoesNotContain("Desk only", mobile);
            // An unknown folder is answered with 404, which Send prefixes to the body.
            Assert.Contains("404", host.Get("/HtmlPage/Page/Index?folderId=nowhere&isSLPage=false"));

            Assert.Contains("<b>Welcome</b>", host.Get("/Home/AssignmentAtStatUpPopup?pageName=Main&folderId=f-pages"));
            // A page name ending in _SL renders the embedding page instead, passing the folder and
            // the page name without the suffix as init parameters.
            Assert.Contains("<param name=\"initParams\" value=\"folderId=f-pages,pageName=Main\" />", host.Get("/Id/f-pages?pageName=Main_SL"));
            string stacks = host.Get("/HtmlPage/Page/Index?folderId=f-stacks&isSLPage=false");
            // The (?s) option lets .* span lines, so the pattern only checks order: each stack's
            // children in sequence, the horizontal stack before the vertical one.
            Assert.Matches("(?s)silver-hstack.*East.*West.*silver-vstack.*North.*South", stacks);
        }

        [Fact]
        public void StartsAFlowAtItsFormAndDrawsAFormOnItsBackground()
        {
            string form;
            // StartForm's hidden fields must name form-1 and carry a step tracking id.
            var fields = StartForm(out form);
            Assert.Equal("form-1", fields["_formId"]);
            Assert.NotEqual("", fields["_flowStepTrackingId"]);
            Assert.Contains("<input type=\"text\" name=\"Name\"", form);
            Assert.Contains("name=\"_outcomePath\" value=\"Submit\"", form);

            // The other entry points to a flow all land on the same first form.
            foreach (string start in new[] { "FillAssignment?formId=flow-1", "ExecuteOpenFlowInNewWindowAction?flowId=flow-1", "ExecuteRunFolderFlowAction?flowId=flow-1" })
                Assert.Contains("name=\"_formId\" value=\"form-1\"", host.Get("/HtmlPage/Form/" + start));
            Assert.Contains("name=\"_formId\" value=\"form-1\"", host.Get("/Home/RunFlow?FlowId=flow-1"));
            // Resuming the seeded run ft-form at form-1 prefills Name from the run's data.
            Assert.Contains("name=\"Name\" value=\"Carol\"", host.Get("/HtmlPage/Form/ExecuteRunFlowWithFormAction?flowAction.Intruction.FlowTrackingId=ft-form&flowAction.Intruction.StepTrackingId=st-form&flowAction.Intruction.FormID=form-1"));
            string background = host.Get("/HtmlPage/Page/DisplayForm?formId=form-2");
            Assert.True(background.IndexOf("Company background") < background.IndexOf("Thanks"), background);
            string loop = host.Get("/HtmlPage/Page/DisplayForm?formId=form-loop-a");
            Assert.True(loop.IndexOf("Loop B") < loop.IndexOf("Loop A"), loop);
        }

        [Fact]
        public void SubmitsThroughTheConvertersAndRunsTheRules()
        {
            string form;
            var fields = StartForm(out form);
            // Name is empty, so the required check answers with a handleError script keyed by
            // NameBox.
            Assert.StartsWith("handleError({\"NameBox\":[", Submit(fields));
            fields["Name"] = "Bob";
            // With a name the rule rejects, both the submit and the separate validation endpoint
            // report the rule's break text.
            Assert.Contains("Bob may not send", Submit(fields));
            Assert.Contains("Bob may not send", host.Send("POST", "/HtmlPage/Form/RunFormValidations?formId=form-1", PageFormHost.Form(fields)));

            fields["Name"] = "Alice";
            fields["Agree"] = "true";
            // Each typed field is posted with its converter value copied from the form, as a
            // browser would. The combo posts the option value beginning with "1,", the Green
            // entry.
            fields["_Agree_converter"] = Field(form, "name=\"_Agree_converter\" value=\"([^\"]*)\"");
            fields["Start"] = "01:02:03";
            fields["_Start_converter"] = Field(form, "name=\"_Start_converter\" value=\"([^\"]*)\"");
            fields["Color"] = Field(form, "<option value=\"(1,[^\"]*)\">Green</option>");
            fields["_Color_converter"] = Field(form, "name=\"_Color_converter\" value=\"([^\"]*)\"");
            // Marks the post as carrying visibility rules, and RunVisibilityRules answers with a
            // script call that handles component visibility.
            fields["_hasVisibilityRules"] = "true";
            Assert.Contains("handleComponentsVisibility", host.Send("POST", "/HtmlPage/Form/RunVisibilityRules", PageFormHost.Form(fields)));
            // With an accepted name, the start-up rules clear errors. A copy of the fields with
            // the rejected name reports the rule text and leaves the original fields untouched.
            Assert.Contains("RemovehandleError()", host.Send("POST", "/HtmlPage/Form/RunRulesAtStartUP", PageFormHost.Form(fields)));
            Assert.Contains("Bob may not send", host.Send("POST", "/HtmlPage/Form/RunRulesAtStartUP", PageFormHost.Form(new Dictionary<string, string>(fields) { ["Name"] = "Bob" })));

            // A valid submit moves the run to form-2. The stored run data then holds the converted
            // Agree, Start and Color values.
            string next = Submit(fields);
            Assert.Contains("name=\"_formId\" value=\"form-2\"", next);
            Assert.Contains("Thanks", next);
            string data = host.FlowSessions();
            Assert.Contains("\"Agree\"", data);
            Assert.Contains("\"01:02:03\"", data);
            Assert.Contains("\"Green\"", data);
            // After showing form-dept, its start-up rules are run with only _formId and field
            // values posted, without any tracking ids.
            host.Get("/HtmlPage/Page/DisplayForm?formId=form-dept");
            Assert.StartsWith("handleError({\"Dept\":[\"Only Sales\"]", host.Send("POST", "/HtmlPage/Form/RunRulesAtStartUP", "_formId=form-dept&Dept=Sales&Note=n"));
        }

        [Fact]
        public void EditsTheApprovalChainAndContactsInTheirContextsAndFillsACombo()
        {
            string form;
            var fields = StartForm(out form);
            // The approval chain's editing context id comes from a hidden field. A control at
            // level 0 is created in that context before a group approver is added, and the chain
            // view then lists the approver.
            string chain = Field(form, "name=\"_Approvals_DynamicEditingContext\" value=\"([^\"]*)\"");
            host.Get("/HtmlPage/Page/CreateControlInContext?contextId=" + chain + "&approvalControlLevel=0");
            host.Get("/HtmlPage/Page/AddApprovalInContext?contextId=" + chain + "&approverName=ann&approverType=Group&approvalLevel=0&approvalControlLevel=0");
            Assert.Contains("<li data-type=\"Group\">ann</li>", host.Get("/Action/GetApprovalChainEditorView?contextId=" + chain));
            Assert.Contains("action=\"/decisions/HtmlPage/Page/GetApprovalList\"", host.Get("/HtmlPage/Page/GetRelationEntityPickerContent"));
            fields["_Approvals_DynamicEditingContext"] = chain;
            fields["Name"] = "Alice";
            // The Drinks value names a dynamic items context. Selecting index 1 (Coffee) there and
            // posting the context id with its converter stores Coffee and not Tea.
            string drinks = Field(form, "name=\"Drinks\" value=\"([^\"]*)\"");
            host.Send("POST", "/HtmlPage/Form/UpdateDynamicCheckBoxListSelection", "selList=1&selDynamicItemsContextId=" + drinks + "&dataContextId=" + Field(form, "data-context=\"([^\"]*)\" data-selection"));
            fields["Drinks"] = drinks;
            fields["_Drinks_converter"] = Field(form, "name=\"_Drinks_converter\" value=\"([^\"]*)\"");
            Assert.Contains("form-2", Submit(fields));
            Assert.Contains("\"ann\"", host.FlowSessions());
            Assert.Contains("\"Coffee\"", host.FlowSessions());
            Assert.DoesNotContain("\"Tea\"", host.FlowSessions());

            // Keeps a phone type in temp data, then opens a phone editor whose context id is
            // scraped. Adding from that context answers with the phone as JSON, and the phone then
            // appears in a1's list.
            host.Send("POST", "/Action/SavePhoneInTempData", "PhoneType=Home");
            string phone = Field(host.Get("/Action/OpenEditorWithValues?typeOfContact=Phone&callbackOfAdvancedDialog=done"), "data-editingcontextid=\"([^\"]*)\"");
            Assert.Equal("{\"PhoneType\":2}", host.Get("/HtmlPage/Page/AddPhoneFromEditorContext?referenceId=a1&typeOfPhone=Mobile&editingContextId=" + phone));
            Assert.Equal("[{\"PhoneType\":2}]", host.Get("/HtmlPage/Page/GetPhoneList?referenceId=a1&isReadonlyMode=false"));

            // The date-time picker partial renders a date input named by its name parameter.
            Assert.Contains("<input type=\"date\" name=\"Due\" />", host.Get("/HtmlPage/Page/DateAndTimePicker?name=Due&id=dtp1&timePickerDisplay=true&dataName=Due&componentName=DuePicker"));
            // The part of strName after $ names the flow whose Items output fills the list. Each
            // item becomes an li that uses its text as value, name and label.
            Assert.Equal("<li class='' itemValue=\"Red\" itemName=\"Red\">Red</li><li class='' itemValue=\"Blue\" itemName=\"Blue\">Blue</li>",
                host.Get("/HtmlPage/Page/CommonComboDataFromFlow?strName=" + Uri.EscapeDataString("Region#West$flow-colors")));
        }

        [Fact]
        public void DeletesAddsAndEditsDataGridRowsInTheirContextOnTheNextFormOfARunningFlow()
        {
            // Posting Next with ft-grid's seeded tracking ids moves the run from form-start to
            // form-grid.
            Assert.Contains("Review the people", host.Get("/HtmlPage/Page/DisplayForm?formId=form-start"));
            string form = Submit(new Dictionary<string, string> { ["_formId"] = "form-start", ["_flowTrackingId"] = "ft-grid", ["_flowStepTrackingId"] = "st-grid", ["_outcomePath"] = "Next" });
            Assert.Contains("<td>bo</td>", form);
            // The grid's data-context attribute holds its editing context id; deleting row 2
            // removes the second person.
            string rows = host.Send("POST", "/HtmlPage/Page/DeleteDataGridFromEditorContext", "rowId=2&editingContextId=" + Uri.EscapeDataString(Field(form, "data-context=\"([^\"]*)\"")));
            Assert.Contains("ann", rows);
            Assert.DoesNotContain("bo", rows);
            // Kept's hidden value holds two comma-separated context ids, which the editor calls
            // below reuse.
            string[] kept = WebUtility.HtmlDecode(Field(form, "name=\"Kept\" value=\"([^\"]*)\"")).Split(',');
            // Captures the part of the grid's data-context after the $ sign.
            string old = Field(form, "data-context=\"[^$]*\\$([^\"]*)\"");
            // Opens an add editor over both contexts, then posts its new context joined by $ to
            // the others. The grid answers with a JSON array of two rows: the one left after the
            // delete plus the added one.
            string added = Field(host.Get("/Action/AddDataGridWithValues?callbackOfAdvancedDialog=done&editingContextId=" + kept[0] + "," + kept[1]), "data-editingcontextid=\"([^\"]*)\"");
            Assert.Equal(2, JArray.Parse(host.Send("POST", "/HtmlPage/Page/AddDataGridFromEditorContext", "rowId=0&editingContextId=" + Uri.EscapeDataString(added + "$" + kept[0] + "," + kept[1] + "$" + old + "$" + kept[0]))).Count);
            // Selects row 1 in the selected-row context, opens the edit editor, clears Name
            // through the folder-value setter and saves. After that the grid no longer contains
            // the cleared name.
            host.Send("POST", "/HtmlPage/Form/UpdateDynamicGridSelRow", "rowId=1&selectedRowContextId=" + kept[1]);
            string edited = Field(host.Get("/Action/EditDataGridWithValues?callbackOfAdvancedDialog=done&editingContextId=" + kept[0] + "," + kept[1]), "data-editingcontextid=\"([^\"]*)\"");
            host.Send("POST", "/Action/SetSelectedFolderValue", "path=Name&selectedFolderText=&editingContextId=" + edited);
            Assert.DoesNotContain("ann", host.Send("POST", "/HtmlPage/Page/EditDataGridFromEditorContext", "rowId=1&editingContextId=" + Uri.EscapeDataString(edited + "$" + kept[0] + "$" + old)));
            // Submitting Save with Kept and its converter ends flow-grid, and the completion page
            // lists the Kept output.
            var fields = new Dictionary<string, string> { ["_formId"] = "form-grid", ["_flowTrackingId"] = "ft-grid", ["_outcomePath"] = "Save",
                ["_flowStepTrackingId"] = Field(form, "name=\"_flowStepTrackingId\" value=\"([^\"]*)\""),
                ["Kept"] = WebUtility.HtmlDecode(Field(form, "name=\"Kept\" value=\"([^\"]*)\"")), ["_Kept_converter"] = Field(form, "name=\"_Kept_converter\" value=\"([^\"]*)\"") };
            string done = Submit(fields);
            Assert.Contains("Flow completed.", done);
            Assert.Contains("<dt>Kept</dt>", done);
        }

        [Fact]
        public void NumberSliderAndDateInputsShowTheFlowDataAndPostTypedValues()
        {
            string form;
            var fields = InputsForm(1, out form);
            // The inputs show run 1's seeded values; Due is rendered in datetime-local form,
            // without seconds.
            Assert.Contains("<input type=\"number\" name=\"Count\" value=\"12.5\"", form);
            Assert.Contains("<input type=\"datetime-local\" name=\"Due\" value=\"2026-12-24T10:30\"", form);
            Assert.Contains("<option value=\"Rome\" />", form);
            Assert.Contains("<li class=\"current\">Build</li>", form);
            Assert.Contains("data-reference=\"a1\"", form);
            Assert.Contains("<span class=\"entity-type\">Account</span> <span class=\"entity-id\">a1</span>", form);
            // 120 exceeds the box's Maximum of 100, so the submit is refused with the range
            // message.
            fields["Count"] = "120";
            Assert.Contains("Number should between 0 and 100", Submit(fields));

            fields["Count"] = "12.5";
            fields["Level"] = "7.5";
            fields["Day"] = "2026-12-31";
            fields["City"] = "Rome";
            // Landing on form-start again shows the submit passed. The stored values come back
            // typed: Count and Level as numbers, Due and Day as DateTime.
            Assert.Contains("name=\"_formId\" value=\"form-start\"", Submit(fields));
            var data = InputsData(1);
            Assert.Equal(12.5, data["Count"]);
            Assert.Equal(7.5, data["Level"]);
            Assert.Equal(new DateTime(2026, 12, 24, 10, 30, 0), data["Due"]);
            Assert.Equal(new DateTime(2026, 12, 31), data["Day"]);
            Assert.Equal("Rome", data["City"]);
        }

        [Fact]
        public void RadioListSortableListAndThreeStateCheckBoxPostTheirChoices()
        {
            string form;
            var fields = InputsForm(2, out form);
            // A radio value is an index, a comma and more. The seeded M is index 1 and checked, so
            // posting the value beginning with 2 stores L.
            Assert.Matches("name=\"Size\" value=\"1,[^\"]*\" checked />M", form);
            Assert.Contains("name=\"Order\" value=\"Build\" checked />Build", form);
            Assert.Contains("<option selected>False</option>", form);
            fields["Size"] = Field(form, "name=\"Size\" value=\"(2,[^\"]*)\"");
            // The sortable list posts its chosen items in order. The three-state box shows False
            // selected for the seeded false and posts True here.
            fields["Order"] = "Ship,Plan";
            fields["Maybe"] = "True";
            foreach (string name in new[] { "Size", "Order", "Maybe" })
                fields["_" + name + "_converter"] = Field(form, "name=\"_" + name + "_converter\" value=\"([^\"]*)\"");
            Assert.Contains("name=\"_formId\" value=\"form-start\"", Submit(fields));
            var data = InputsData(2);
            Assert.Equal("L", data["Size"]);
            Assert.Equal(new[] { "Ship", "Plan" }, data["Order"]);
            Assert.Equal(true, data["Maybe"]);
        }

        [Fact]
        public void RichTextAndTagsPostThroughTheirConverters()
        {
            string form;
            var fields = InputsForm(3, out form);
            // The textarea shows the seeded rich text HTML-encoded. The post sends the text
            // encoded, and the stored Notes is decoded back to markup.
            Assert.Contains("<textarea name=\"Notes\">&lt;i&gt;old&lt;/i&gt;</textarea>", form);
            Assert.Contains("name=\"Tags\" value=\"red\"", form);
            fields["Notes"] = "&lt;b&gt;Hi&lt;/b&gt;";
            // Tags is posted comma-separated and stored as TagData items because of its TagsData
            // output type. Labels, with the default output type, is stored as a string array.
            fields["Tags"] = "red,blue";
            fields["Labels"] = "x,y";
            Assert.Contains("name=\"_formId\" value=\"form-start\"", Submit(fields));
            var data = InputsData(3);
            Assert.Equal("<b>Hi</b>", data["Notes"]);
            Assert.Equal(new[] { "red", "blue" }, ((TagData[])data["Tags"]).Select(t => t.Tag));
            Assert.Equal(new[] { "x", "y" }, data["Labels"]);
        }

        [Fact]
        public void PropertyGridsPostTheObjectEditedInItsContext()
        {
            string form;
            var fields = InputsForm(4, out form);
            // The property grid's field path joins the output name and the property with a comma.
            // The wizard grid shows ctx-1's object.
            Assert.Contains("data-path=\"EditedApprover,Name\" value=\"ed\"", form);
            Assert.Contains("<span class=\"value\">cy</span>", form);
            // Changes Name in the grid's dynamic context, whose id InputsForm scraped from a
            // hidden input, and clears Name in ctx-1 directly. The submit then stores both edited
            // objects.
            host.Send("POST", "/HtmlPage/Form/SetDynamicContextValue", "path=EditedApprover,Name&value=flo&dynamicEditingContextID=" + fields["_EditedApprover_DynamicEditingContext"]);
            host.Send("POST", "/Action/SetSelectedFolderValue", "path=Name&selectedFolderText=&editingContextId=ctx-1");
            Assert.Contains("name=\"_formId\" value=\"form-start\"", Submit(fields));
            var data = InputsData(4);
            Assert.Equal("flo", ((ApproverInfo)data["EditedApprover"]).Name);
            Assert.Equal("", ((ApproverInfo)data["Edited"]).Name);
        }

        [Fact]
        public void CsvEditorUploadsEditsAndSaves()
        {
            string form;
            StartForm(out form);
            // The CSV editor's context id, file-name field id and file-type field id are scraped
            // from its data attributes.
            string grid = Field(form, "data-context=\"([^\"]*)\" data-file-name"), name = Field(form, "data-file-name=\"([^\"]*)\""), type = Field(form, "data-file-type=\"([^\"]*)\"");
            // The quoted first cell keeps its comma, so the first row parses into Name and Town
            // with the comma inside Name.
            string rows = host.Send("POST", "/HtmlPage/Form/DataForCSVGrid?qqfile=people.csv&showHeaders=true&contextId=" + grid + "&fileNameId=" + name + "&fileTypeId=" + type, "Name,Town\n\"Ann, Jr\",Oslo\nBo,Rome\n", "text/csv");
            Assert.Contains("{\"Name\":\"Ann, Jr\",\"Town\":\"Oslo\"}", rows);
            // Deleting row 2 removes the second data row, the one with Rome, and a save afterwards
            // returns the grid without it.
            Assert.DoesNotContain("Rome", host.Send("POST", "/HtmlPage/Form/PerformCSVOperation", "action=delete&selectedRowId=2&SelectedColId=0&contextId=" + grid));
            string saved = host.Get("/HtmlPage/Form/SaveCSVGridData?gridDataId=" + grid + "&fileNameId=" + name + "&fileTypeId=" + type);
            Assert.Contains("Ann", saved);
            Assert.DoesNotContain("Rome", saved);
        }

        [Fact]
        public void UploadsAFileThroughTheFormAndDownloadsIt()
        {
            // The upload answer is a JSON array whose first item is the file name; both items are
            // posted back, comma-joined, as Receipt.
            string upload = host.Send("POST", "/HtmlPage/Form/UploadFile?qqfile=receipt.txt", "paid in full", "application/octet-stream");
            var answer = JArray.Parse(upload);
            Assert.Equal("receipt.txt", (string)answer[0]);

            string form;
            var fields = StartForm(out form);
            fields["Name"] = "Alice";
            fields["Receipt"] = answer[0] + "," + answer[1];
            fields["_Receipt_converter"] = Field(form, "name=\"_Receipt_converter\" value=\"([^\"]*)\"");
            // FileReference inputs post a name and base64 contents separated by a comma; a
            // multi-upload joins several such pairs with #.
            fields["Scan"] = "scan.txt," + Convert.ToBase64String(Encoding.UTF8.GetBytes("scanned"));
            fields["Scans"] = "a.txt," + Convert.ToBase64String(Encoding.UTF8.GetBytes("first")) + "#b.txt," + Convert.ToBase64String(Encoding.UTF8.GetBytes("second"));
            foreach (string name in new[] { "Scan", "Scans" })
                fields["_" + name + "_converter"] = Field(form, "name=\"_" + name + "_converter\" value=\"([^\"]*)\"");
            string next = Submit(fields);
            // The download links on form-2 are scraped, HTML-decoded and followed; the multi-file
            // link returns the first file.
            Assert.Equal("scanned", host.Get(WebUtility.HtmlDecode(Field(next, "href=\"/decisions([^\"]*SingleFileDownloadReference[^\"]*)\""))));
            Assert.Equal("first", host.Get(WebUtility.HtmlDecode(Field(next, "href=\"/decisions([^\"]*MultiFileDownloadReference[^\"]*)\""))));
            // A second run that posts an empty Scan still reaches form-2.
            var empty = StartForm(out form);
            empty["Name"] = "Alice";
            empty["Scan"] = "";
            empty["_Scan_converter"] = fields["_Scan_converter"];
            Assert.Contains("name=\"_formId\" value=\"form-2\"", Submit(empty));
            string link = WebUtility.HtmlDecode(Field(next, "href=\"/decisions([^\"]*SingleFileDownloadFileData[^\"]*)\""));
            Assert.Equal("paid in full", host.Get(link));
            Assert.Equal("be nice", host.Get(WebUtility.HtmlDecode(Field(next, "href=\"/decisions([^\"]*MultiFileDownloadFileData[^\"]*)\""))));
            // img-1's bytes come back unchanged.
            Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF }, host.Bytes("/HtmlPage/Page/ImageFolderGetImg?ImageId=img-1"));
            // An uploaded image is answered with its bytes as a base64 JSON string.
            Assert.Equal(Convert.ToBase64String(Encoding.UTF8.GetBytes("png")), JToken.Parse(host.Send("POST", "/HtmlPage/Page/UploadImage?qqfile=a.png", "png", "image/png")).ToString());
            Assert.Equal("chat notes", host.Get("/HtmlPage/Page/ChatDocumentDownload?documentId=doc-1"));
            // form-bg's preview is scaled to fit the 20x20 bound, and the square 48x48 source
            // gives exactly 20x20.
            using (var preview = System.Drawing.Image.FromStream(new MemoryStream(host.Bytes("/HtmlPage/Page/ShowPreviewImage?elementRegistrationID=form-bg&maxWidth=20&maxHeight=20"))))
                Assert.Equal("20x20", preview.Width + "x" + preview.Height);
            // form-1 has no preview image, so the request redirects to the placeholder picture,
            // which is served as PNG.
            host.Get("/HtmlPage/Page/ShowPreviewImage?elementRegistrationID=form-1");
            Assert.Equal("/decisions/Content/Images/no-preview.png", host.Browser.Location);
            using (var placeholder = System.Drawing.Image.FromStream(new MemoryStream(host.Bytes("/Content/Images/no-preview.png"))))
                Assert.Equal("image/png", host.Browser.ContentType);
            // For the square image in a 200x100 parent, the answer is 100, 100, 0 and 50: sized to
            // the smaller parent side, with 50 being half of 200 less 100.
            Assert.Equal("[\"100\",\"100\",\"0\",\"50\"]", host.Send("POST", "/HtmlPage/Page/GetImageSize", "parentheight=100&parentWidth=200&image=" + Uri.EscapeDataString(Convert.ToBase64String(PageFormHost.Png))));
        }

        [Fact]
        public void PagePartsShowAndSaveTheFolderData()
        {
            string page = host.Get("/HtmlPage/Page/Index?folderId=f-parts&isSLPage=false");
            // The parts show f-parts' folder data: City, Notes, and Due trimmed to minutes. The
            // Mood image shows as bytes 1, 2, 3 in base64.
            Assert.Contains("data-name=\"City\">Oslo</span>", page);
            Assert.Contains("src=\"data:image/jpeg;base64,AQID\"", page);
            Assert.Contains("name=\"currentText\" value=\"old notes\"", page);
            Assert.Contains("name=\"currentText\" value=\"2026-12-05T10:00\"", page);
            // The changed text is kept in the session. The Save button's form then writes it into
            // the folder, answering with the folder id.
            host.Send("POST", "/HtmlPage/Page/StoreDataPairInSession", "Dataname=Notes&originalText=old+notes&currentText=new+notes");
            Assert.Contains("name=\"folderId\" value=\"f-parts\" /><button type=\"submit\">Save</button>", page);
            Assert.Equal("f-parts", host.Send("POST", "/HtmlPage/Page/SaveFolderData", "folderId=f-parts"));
            Assert.Contains("\"new notes\"", host.Stored("folders"));
        }

        [Fact]
        public void PagePartsRunTheFlowAtItsFirstForm()
        {
            string page = host.Get("/HtmlPage/Page/Index?folderId=f-parts&isSLPage=false");
            // The flow part embeds flow-1's first form directly in the page; the Start link and
            // the folder-action button are followed to check where they lead.
            Assert.Matches("data-flow=\"flow-1\">\\s*<form", page);
            Assert.Contains("name=\"_formId\" value=\"form-1\"", page);
            Assert.Contains("name=\"_formId\" value=\"form-1\"", host.Get(WebUtility.HtmlDecode(Field(page, "class=\"run-flow\" href=\"/decisions([^\"]*)\">Start</a>"))));
            Assert.Contains("<b>Welcome</b>", host.Get(WebUtility.HtmlDecode(Field(page, "class=\"run-folder-action\" href=\"/decisions([^\"]*)\""))));
            Assert.Contains("<li data-key=\"sc-parts\">0 Order a laptop</li>", page);
        }

        [Fact]
        public void PagePartsShowTheFoldersAccountDocumentsArticlesLogAndImagesAndTakeComments()
        {
            string page = host.Get("/HtmlPage/Page/Index?folderId=f-parts&isSLPage=false");
            // The parts show the folder's FirstName, the signed-in account, the folder's document
            // and article, img-1, and the PNG image identified by the start of its base64.
            Assert.Contains("name=\"FirstName\" value=\"Ann\"", page);
            Assert.Contains("data-user=\"admin@example.com\"", page);
            Assert.Contains("<li data-document=\"doc-parts\">Plan</li>", page);
            Assert.Contains("<li data-item=\"kb-parts\" data-type=\"Article\">How to plan</li>", page);
            Assert.Contains("src=\"data:image/jpeg;base64,/9j/\"", page);
            Assert.Contains("src=\"data:image/jpeg;base64," + Convert.ToBase64String(PageFormHost.Png).Substring(0, 8), page);
            // The log viewer's link answers with a JSON object that has a data member.
            Assert.NotNull(JObject.Parse(host.Get(Field(page, "class=\"grid\" href=\"/decisions([^\"]*)\">Log</a>")))["data"]);

            Assert.Contains("name=\"commentType\" value=\"QuickComment\"", page);
            // A quick comment posted for f-parts ends up in the stored comments.
            host.Send("POST", "/HtmlPage/Page/AddComment", "folderId=f-parts&commentType=QuickComment&description=Looks+good");
            Assert.Contains("Looks good", host.Stored("comments"));
        }

        [Fact]
        public void ButtonsPostTheirOutcomeAndPreviousGoesBackToTheFormBefore()
        {
            string second = KindsForm();
            Assert.Contains("name=\"_formId\" value=\"form-k2\"", second);
            // Back's outcome path is scraped from its button. Following it returns the run to
            // form-k1 with the Notes posted earlier, HTML-encoded in the input.
            string first = Continue(second, Field(second, "name=\"_outcomePath\" value=\"([^\"]*)\">Back<"));
            Assert.Contains("name=\"_formId\" value=\"form-k1\"", first);
            Assert.Contains("name=\"Notes\" value=\"&lt;i&gt;Checked&lt;/i&gt;\"", first);
        }

        [Fact]
        public void LinksOpenWhereTheyPoint()
        {
            string form = KindsForm();
            // Follows the first link with the given class: the button opens the f-pages page, and
            // the start-flow link starts flow-1 at form-1.
            Func<string, string> follow = kind => host.Get(WebUtility.HtmlDecode(Field(form, "class=\"" + kind + "\" href=\"/decisions([^\"]*)\"")));
            Assert.Contains("<b>Welcome</b>", follow("silver-button"));
            Assert.Contains("name=\"_formId\" value=\"form-1\"", follow("silver-link"));
        }

        [Fact]
        public void DisplayComponentsShowTheFlowData()
        {
            string form = KindsForm();
            // The rich text is written unescaped, Done's 40 fills the progress bar, and the
            // current user is the signed-in account.
            Assert.Contains("<div class=\"silver-rich-text\"><i>Checked</i></div>", form);
            Assert.Contains("<progress class=\"silver-progress\" max=\"100\" value=\"40\"></progress>", form);
            Assert.Contains("<span class=\"silver-current-user\">admin@example.com</span>", form);
        }

        [Fact]
        public void SplitPanelsWizardPanelAndScrollBoxShowTheirChildren()
        {
            string form = KindsForm();
            // The vertical split gives 40% to the top and 60% to the bottom. The horizontal split
            // is 50/50 with the unfilled first pane empty. Wizard children are placed absolutely
            // at their offsets.
            Assert.Matches("silver-split-vertical.*\\s*<div style=\"height:40%\"><span class=\"silver-text\">Top pane</span>\\s*</div>\\s*<div style=\"height:60%\"><span class=\"silver-text\">Bottom pane", form);
            Assert.Matches("silver-split-horizontal.*\\s*<div style=\"width:50%\"></div>\\s*<div style=\"width:50%\"><span class=\"silver-text\">Right pane", form);
            Assert.Matches("silver-wizard-panel.*\\s*<div style=\"position:absolute;left:5px;top:15px\"><span class=\"silver-text\">Wizard text", form);
            Assert.Matches("silver-scroll-box.*\\s*<span class=\"silver-text\">Scrolled text", form);
        }

        [Fact]
        public void ARequiredNumberBoxLeftEmptyIsReportedMissing()
        {
            // A new run of flow-inputs with no seeded data. Count is posted empty together with
            // its _Count_type field, and the required check reports it.
            string first = host.Get("/HtmlPage/Form/ExecuteRunFlowAction?ElementId=flow-inputs");
            string form = Continue(first, "Next");
            Assert.StartsWith("handleError({\"Count\":[", Continue(form, "Send", "Count", "", "_Count_type", Field(form, "name=\"_Count_type\" value=\"([^\"]*)\"")));
        }
    }
}
