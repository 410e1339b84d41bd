/*
 * Exercises the portal's Action and Search endpoints over HTTP against one seeded host, which
 * xUnit's class fixture shares across every test in the class. ActionJobsHost seeds accounts,
 * folders, two Sample.Order entities, stored actions keyed by a composed unique name, editing
 * contexts, and a flow element with its generated service. Its Get and Post fail the test on any
 * status of 400 or more. Each test drives a chain of requests, then checks either the returned
 * markup or JSON, or the rows the store holds afterwards. Because the host is shared, a test that
 * deletes or edits stored rows changes what other tests in the class see.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TorveNor.Data.DataTypes;
using TorveNor.Data.ORMapper;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Design.Form;
using TorveNor.Design.Properties;
using TorveNor.Design.Report.Service.Comunication;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Services.ServiceInformation;
using TorveNor.ServiceLayer.Services.Tagging;
using TorveNor.StandIn;
using Xunit;

namespace WebMvcHost.Tests
{
    /// <summary>010 at /decisions on port 19060, signed in as admin@example.com, over folders, entities with actions,
    /// editing contexts, a flow element and its service, from an app folder of its own; its requests fail on an error answer.</summary>
    public sealed class ActionJobsHost : PortalHost
    {
        /// <summary>
        /// Passes port 19060 and the /decisions path to the base host. The same port is written
        /// into the seeded WSDL address and into the run-flow URL one test expects, so these values
        /// must change together.
        /// </summary>
        public ActionJobsHost() : base(19060, "/decisions", "WatcherSocketPort=19063", true, true) { }

        /// <summary>
        /// Both helpers pass the body through Ok, so callers only get the response text after the
        /// status check has passed.
        /// </summary>
        public string Get(string path) { return Ok(Browser.Get(path)); }

        public string Post(string path, string form) { return Ok(Browser.Post(path, form)); }

        /// <summary>
        /// Fails the calling test when the last response status is 400 or above, using the body as
        /// the assertion message so the server's error page shows in the failure. Otherwise it
        /// returns the body unchanged.
        /// </summary>
        private string Ok(string body)
        {
            Assert.True((int)Browser.Status < 400, body);
            return body;
        }

        /// <summary>
        /// Fills the store before any request. The ids seeded here are the literals the tests post:
        /// accounts a1 and a2, group g1, folders f1 and f2, entities e1 and e2, contexts c1 and c2,
        /// editors ed1 and ed2, element fl1. Renaming any of them means updating the tests.
        /// </summary>
        protected override void Seed()
        {
            Rows("accounts", new Account { AccountID = "a1", EntityName = "admin@example.com", EmailAddress = "admin@example.com", CanUsePortal = true, IsActive = true, IsConfirmed = true },
                new Account { AccountID = "a2", EntityName = "Guest", EmailAddress = "guest@example.com", CanUsePortal = true, IsActive = true, IsConfirmed = true });
            // The second account's user ID and password are what GenerateRunFlowUrl signs in with
            // for Credential=Guest. They are also what the REST documentation is expected to embed
            // in its RunService URL.
            Rows("credentials", new Credential { AccountID = "a1", UserID = "admin@example.com", Password = "admin" }, new Credential { AccountID = "a2", UserID = "Guest", Password = "guest" });
            Rows("groups", new Group { GroupId = "g1", EntityName = "Managers" });
            // f2 sits under f1 with the full path Designers/Forms. The search test relies on this
            // for entity search scoped to f1 and for the path suggestion /Designers/F.
            Rows("folders", new Folder { FolderID = "f1", EntityName = "Designers", FullPath = "Designers", HasSubFolders = true },
                new Folder { FolderID = "f2", EntityName = "Forms", EntityFolderID = "f1", FullPath = "Designers/Forms" });
            // Only e1 has "first" in its description and only e1 is tagged, which lets the search
            // test tell the two entities apart.
            Rows("entities", new EntityHeaderData { Id = "e1", EntityName = "Order 1", EntityDescription = "first order", TypeName = "Sample.Order", ShortTypeName = "Order", FolderID = "f2" },
                new EntityHeaderData { Id = "e2", EntityName = "Order 2", EntityDescription = "second order", TypeName = "Sample.Order", ShortTypeName = "Order", FolderID = "f2" });
            Rows("tags", new TagData { EntityId = "e1", EntityTypeName = "Sample.Order", Tag = "urgent" });
            // Six actions on Sample.Order, one per handler the first test reaches. Only Download
            // carries file data, and its contents are what ProcessDownloadFileAction must return.
            Rows("actions", Action(new GetTitleAndDescriptionAction(), "Rename"), Action(new GetIntAction(), "Quantity"), Action(new SimpleAction(), "Pick"),
                Action(new DeleteEntityAction(), "Delete"), Action(new DownloadFileAction(), "Download", new FileData { FileName = "order.txt", Contents = Encoding.UTF8.GetBytes("hello") }),
                Action(new GetFileAction(), "Attach"));
            // c1 holds a report view configuration whose TextFilter, Sorts and Columns the
            // property-grid test overwrites through editor ed1.
            Rows("editcontexts", new EditContext { Id = "c1", Value = new DataPair("Input", new ReportViewConfiguration { RowsPerPage = 10, TextFilter = "x", Sorts = new[] { "a" } }) });
            // c2 holds a tile label, so the element-picker endpoints have a FlowId property to set
            // through editor ed2.
            Rows("editcontexts", new EditContext { Id = "c2", Value = new DataPair("Input", new Welnotec.Components.SilverTileLabel()) });
            Rows("editors", new RegisteredEditor { EditorId = "ed1", ContextId = "c1" }, new RegisteredEditor { EditorId = "ed2", ContextId = "c2" });
            // rc1's TextFilter is the value ShowRTEFilters is expected to render.
            Rows("reportcontexts", new ReportViewContext { ContextId = "rc1", ReportId = "r1", Configuration = new ReportViewConfiguration { TextFilter = "Order" } });
            var text = new DecisionsNativeType { Name = "String", FullName = "System.String" };
            var number = new DecisionsNativeType { Name = "Int32", FullName = "System.Int32" };
            // These input and outcome descriptions are what the API documentation renders: a
            // string OrderId shown as null, and Int32 Amount and Approved shown as 0.
            Rows("elements", new StoredElement { Registration = new ElementRegistration { ComponentRegistrationId = "fl1", Name = "Approve Order", EntityFolderID = "f2",
                ElementAttribute = new[] { ElementType.Flow }, AllowRESTAPICalls = true, ShouldGenarateService = true, GenratedServiceName = "ApproveOrderService",
                InputData = new[] { new DataDescription(text, "OrderId", false, true), new DataDescription(number, "Amount", false, false) },
                OutcomeData = new[] { new OutcomeScenarioData { OutcomePath = "Done", OutputData = new[] { new DataDescription(number, "Approved", false, false) } } } } });
            // The Name matches the element's generated service name. The used data type
            // Sample.Order, with its Int32 Amount property, is what
            // DisplayServiceDataTypeProperties lists.
            Rows("services", new ServiceInformation { Name = "ApproveOrderService", WsdlUrl = "http://127.0.0.1:19060/ApproveOrderService?wsdl",
                UsedDataTypes = new[] { new ServiceUsedDataType { Name = "Order", FullName = "Sample.Order", Properties = new[] { new DataDescription(number, "Amount", false, false) } } } });
        }

        /// <summary>
        /// Names the action, sets its unique name through Unique, and stores it for Sample.Order
        /// with the Grid type plus a second type. Rename gets DefaultGridAction, which is why
        /// GetDefaultAction returns it for e1; every other name gets View.
        /// </summary>
        private static StoredAction Action(BaseActionType action, string name, FileData file = null)
        {
            action.Name = name;
            action.ActionUniqueName = Unique(name);
            return new StoredAction { EntityTypeName = "Sample.Order", ActionTypes = new[] { EntityActionType.Grid, name == "Rename" ? EntityActionType.DefaultGridAction : EntityActionType.View }, Action = action, File = file };
        }

        /// <summary>The unique name of a Sample.Order action, "T|!~|Sample.Order|!~|NAME|!~|".</summary>
        public static string Unique(string name) { return "T|!~|Sample.Order|!~|" + name + "|!~|"; }
    }

    /// <summary>The Action controller over HTTP, on one host: actions and their submits, property grid editors and the wizard, share links and API documentation, and search.</summary>
    public class ActionJobsTests : IClassFixture<ActionJobsHost>
    {
        private readonly ActionJobsHost host;

        /// <summary>
        /// xUnit builds one ActionJobsHost for the class and passes that same instance to each
        /// test.
        /// </summary>
        public ActionJobsTests(ActionJobsHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// Percent-encodes with Uri.EscapeDataString, so the '|' separators in unique names and the
        /// JSON punctuation of entity info arrive as one parameter value.
        /// </summary>
        private static string Q(string value) { return Uri.EscapeDataString(value); }

        /// <summary>
        /// Builds the entityInfo parameter the multi-entity submits take: a JSON array with one
        /// object per id, holding the action's unique name and the Sample.Order type, then
        /// percent-encoded. For example, EntityInfo("Delete", "e2") encodes
        /// [{"ActionUniqueName":"T|!~|Sample.Order|!~|Delete|!~|","EntityId":"e2","EntityTypeName":"Sample.Order"}].
        /// With no ids it encodes [].
        /// </summary>
        private static string EntityInfo(string action, params string[] entityIds)
        {
            return Q("[" + string.Join(",", entityIds.Select(id => "{\"ActionUniqueName\":\"" + ActionJobsHost.Unique(action) + "\",\"EntityId\":\"" + id + "\",\"EntityTypeName\":\"Sample.Order\"}")) + "]");
        }

        [Fact]
        public void ActionsReachTheirHandlerAndTheSubmitsChangeTheStore()
        {
            // Opening Rename for e1 must return a form that posts to the multi
            // title-and-description handler, with e1 embedded HTML-encoded in its entity info.
            string handler = host.Get("/Action/RunAction?actionUniqueId=" + Q(ActionJobsHost.Unique("Rename")) + "&entityId=e1");
            Assert.Contains("action=\"/decisions/Action/ProcessMultiTitleAndDescriptionAction\"", handler);
            Assert.Contains("&quot;EntityId&quot;:&quot;e1&quot;", handler);
            // GetDefaultAction answers with JSON whose Id is the unique name of the action seeded
            // as DefaultGridAction.
            Assert.Contains("\"Id\":\"" + ActionJobsHost.Unique("Rename") + "\"", host.Post("/Action/GetDefaultAction", "entityId=e1&entityTypeName=Sample.Order"));
            // SimpleAction has no page of its own, so RunGroupAction answers with this message.
            // Because Get fails on error statuses, that message must arrive with a status below
            // 400.
            Assert.Contains("has no page for actions of type SimpleAction",
                host.Get("/Action/RunGroupAction?actionUniqueId=" + Q(ActionJobsHost.Unique("Pick")) + "&folderId=f2&entityId=" + Q("[{\"EntityId\":\"e1\",\"EntityTypeName\":\"Sample.Order\"}]")));

            // These submits write to the store in sequence, and the assertions after them read
            // back the action runs and entities they left.
            host.Post("/Action/ProcessMultiTitleAndDescriptionAction", "entityInfo=" + EntityInfo("Rename", "e1", "e2") + "&title=New&description=Text");
            host.Post("/Action/ProcessMultiIntAction", "entityInfo=" + EntityInfo("Quantity", "e1") + "&answer=7");
            // Groups are posted by name, but the run records the group id: Managers becomes g1.
            host.Post("/Action/PickGroups", "actionUniqueName=" + Q(ActionJobsHost.Unique("Pick")) + "&entityId=e1&getAllListGroups=Managers");
            host.Post("/Action/DeleteMultiEntityAction", "entityInfo=" + EntityInfo("Delete", "e2"));
            Assert.Equal("hello", host.Get("/Action/ProcessDownloadFileAction?actionUniqueId=" + Q(ActionJobsHost.Unique("Download")) + "&entityId=e1"));
            // With a plain action id, the upload lands in the app folder's upload directory as the
            // file name, an underscore and the id: up.txt with a1 becomes up.txt_a1.
            host.Post("/Action/UploadFile?actionUniqueId=a1&qqfile=up.txt", "uploaded");
            Assert.Equal("uploaded", File.ReadAllText(Path.Combine(host.App, "upload", "up.txt_a1")));
            // Uploading under the Attach action's unique name and then processing the file action
            // leaves the uploaded name and contents as the stored GetFileAction's current answer.
            host.Post("/Action/UploadFile?actionUniqueId=" + Q(ActionJobsHost.Unique("Attach")) + "&qqfile=scan.txt", "scanned");
            host.Post("/Action/ProcessFileAction", "entityId=e1&actionUniqueId=" + Q(ActionJobsHost.Unique("Attach")));
            FileData attached = ((GetFileAction)host.Table<StoredAction>("actions").Single(a => a.Action.Name == "Attach").Action).CurrentAnswer;
            Assert.Equal("scan.txt scanned", attached.FileName + " " + Encoding.UTF8.GetString(attached.Contents));

            // runs[0] is the first Rename run, for e1, because Rename was the first submit. The
            // integer answer is recorded as a long.
            List<ActionRun> runs = host.Table<ActionRun>("actionruns");
            Assert.Equal(new[] { "e1", "e2" }, runs.Where(r => r.ActionUniqueName == ActionJobsHost.Unique("Rename")).Select(r => r.EntityId));
            Assert.Equal("New", ((TitleAndDescription)runs[0].Input).Title);
            Assert.Equal(7L, runs.Single(r => r.ActionUniqueName == ActionJobsHost.Unique("Quantity")).Input);
            Assert.Equal(new[] { "g1" }, (string[])runs.Single(r => r.ActionUniqueName == ActionJobsHost.Unique("Pick")).Input);
            // Only e1 remains because DeleteMultiEntityAction removed e2.
            Assert.Equal(new[] { "e1" }, host.Table<EntityHeaderData>("entities").Select(e => e.Id));
        }

        [Fact]
        public void PropertyGridEditsTheStoredObjectAndPagesAWizard()
        {
            // Opens the property grid for editor ed1, whose context c1 holds the report
            // configuration; the empty path means the root object.
            string grid = host.Get("/Action/AddValueAndOpenEditor2?editorId=ed1&pathString=&itemType=&contextId=c1");
            Assert.Contains("<span class=\"name\">TextFilter</span>", grid);

            // Array text holds one element per line, so the encoded newline in b%0Ac gives the two
            // items b and c.
            host.Post("/Action/SetTextArrayValue", "editingContextId=ed1&path=Sorts&stringArrayText=b%0Ac");
            // A folder path is stored as that folder's id, so Designers/Forms sets TextFilter to
            // f2.
            host.Post("/Action/SetSelectedFolderValue", "editingContextId=ed1&path=TextFilter&selectedFolderText=Designers%2FForms");
            // Adding a ReportColumnInfo under Columns opens its editor, which shows Title, and
            // appends one column to the stored configuration.
            Assert.Contains("data-path=\"Title\"", host.Get("/Action/AddValueAndOpenEditor?editorId=ed1&pathString=Columns&itemType=TorveNor.Design.Report.ReportColumnInfo"));
            // Reads the edited object back from the store, which proves all three edits above were
            // saved into c1.
            var edited = (ReportViewConfiguration)host.Table<EditContext>("editcontexts").Single(c => c.Id == "c1").Value.OutputValue;
            Assert.Equal(new[] { "b", "c" }, edited.Sorts);
            Assert.Equal("f2", edited.TextFilter);
            Assert.Single(edited.Columns);

            // Checks the picker endpoints: entities of folder f2, a folder search by name, and the
            // element tree in which folder f2 lists the flow element fl1 as an element.
            Assert.Contains("<li data-entityId='e1'>Order 1</li>", host.Post("/Action/LoadEntities", "RootFolderId=f2&EntityTypeInfos[0].EntityTypeName=Sample.Order"));
            Assert.Contains("\"Id\":\"f2\"", host.Post("/Action/GetSearchFoldersResult", "searchString=Forms"));
            Assert.Contains("<li data-id=\"f2\" data-iselement=\"False\">Forms", host.Get("/Action/LoadElementRegistrationPickerTree?editingContextId=ed2&path=FlowId"));
            Assert.Contains("{\"Id\":\"fl1\",\"Name\":\"Approve Order\",\"IsElement\":true", host.Post("/Action/LoadSubElementRegistrationPickerTree", "editingContextId=ed2&path=FlowId&folderId=f2"));
            // Choosing fl1 writes it into the FlowId property of the tile label held by c2.
            host.Post("/Action/SetElementRegistrationPickerValue", "editingContextId=ed2&path=FlowId&entityId=fl1");
            Assert.Equal("fl1", ((Welnotec.Components.SilverTileLabel)host.Table<EditContext>("editcontexts").Single(c => c.Id == "c2").Value.OutputValue).FlowId);

            // Two Next steps followed by one Prev must leave the wizard at node number 1, whose
            // page shows RowsPerPage.
            host.Get("/Action/GetWizardPropertyGridData?EditorId=ed1&ComponentId=w1&ButtonName=Next");
            host.Get("/Action/GetWizardPropertyGridData?EditorId=ed1&ComponentId=w1&ButtonName=Next");
            Assert.Contains("data-path=\"RowsPerPage\"", host.Get("/Action/GetWizardPropertyGridData?EditorId=ed1&ComponentId=w1&ButtonName=Prev"));
            Assert.Equal("1", host.Get("/Action/GetWizardPropertyGridNodeNumber?EditorId=ed1"));

            // The RTE filter view shows rc1's stored TextFilter.
            Assert.Contains("<span class=\"value\">Order</span>", host.Get("/Action/ShowRTEFilters?contextID=rc1&instanceId=7&ShowRTEFilter=true"));
        }

        [Fact]
        public void ShareLinksAndApiDocumentation()
        {
            // The copy dialog's form posts to GenerateRunFlowUrl.
            Assert.Contains("action=\"/decisions/Action/GenerateRunFlowUrl\"", host.Get("/Action/CopyRunFlowUrl?flowId=fl1&folderId=f2"));
            // Signing in with the Guest credential creates a session for a2. The answer is a JSON
            // string holding the RunFlow URL with that session's value; Last picks the newest a2
            // session in case earlier ones exist.
            string url = host.Post("/Action/GenerateRunFlowUrl", "FlowId=fl1&DisplayType=HTML&Credential=Guest");
            Session guest = host.Table<Session>("sessions").Last(s => s.AccountID == "a2");
            Assert.Equal("\"http://127.0.0.1:19060/decisions/h/Home/RunFlow?FlowId=fl1&SessionID=" + guest.SessionValue + "\"", url);
            // An explicit user ID with a wrong password is answered with a JSON error string, not
            // an error status.
            Assert.Equal("\"Invalid UserId/Password\"", host.Post("/Action/GenerateRunFlowUrl", "FlowId=fl1&Credential=UserId%2FPW&UserID=admin%40example.com&Password=wrong"));

            // The REST JSON sample lists inputs at their defaults and annotates each with its
            // type. It also builds a RunService URL from the element's folder path, its name, the
            // Guest credential's user ID and password, and the default input values.
            string json = host.Post("/Action/RenderAPIService", "FolderId=f2&ElementName=Approve+Order&DisplayType=REST&SelectedRestData=JSON&Credential=Guest");
            Assert.Contains("\"OrderId\":null,", json);
            Assert.Contains("\"Amount\":0<span class='padLeft'>//of type Int32</span>", json);
            Assert.Contains("\"Approved\":0", json);
            Assert.Contains("sl/RunService/Designers/Forms/Approve%20Order?InstanceName=Decisions.CONTROLINSTANCE&userId=Guest&password=guest&outputType=json&OrderId=null&Amount=0", json);
            // In the XML variant the sample markup is HTML-escaped, so the Amount element appears
            // encoded.
            Assert.Contains("&lt;Amount&gt;0&lt;/Amount&gt;", host.Post("/Action/DescribeRuleOrFlow", "FolderId=f2&ElementName=Approve+Order&DisplayType=REST&SelectedRestData=XML"));

            // The WCF view shows the stored service's WSDL address.
            string service = host.Post("/Action/DescribeRuleOrFlow", "FolderId=f2&ElementName=Approve+Order&DisplayType=WCF");
            Assert.Contains("http://127.0.0.1:19060/ApproveOrderService?wsdl", service);
            Assert.Contains("<tr><td>Amount</td><td>Int32</td></tr>", host.Get("/Action/DisplayServiceDataTypeProperties?typeName=Sample.Order"));

            // Writes a script under Scripts/Lib/Decisions in the app folder and expects
            // /API/Script/ to serve it by its base name, without .js.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(host.App, "Scripts", "Lib", "Decisions")).FullName, "ActionJobsTest.js"), "var served = true;");
            Assert.Equal("var served = true;", host.Get("/API/Script/ActionJobsTest"));
        }

        [Fact]
        public void SearchFindsEntitiesAndSuggestsByPathAndName()
        {
            // A description search for "first" scoped to f1 finds e1, which lives in f1's
            // subfolder f2, and does not find e2.
            string results = host.Get("/Search/SearchEntities?textToSearch=first&searchDescription=true&folderId=f1");
            Assert.Contains("class=\"advanced-search\"", results);
            Assert.Contains("<td>Order 1</td>", results);
            Assert.DoesNotContain("Order 2", results);
            // With no query, the endpoint returns the empty search form.
            string form = host.Get("/Search/SearchEntities");
            Assert.Contains("<input type=\"hidden\" name=\"folderId\" />", form);
            // A name search with empty tags and an empty folder id still finds the entity.
            Assert.Contains("<td>Order 1</td>", host.Get("/Search/SearchEntities?TextToSearch=Order+1&Tags=&SearchDescription=false&folderType=0&folderId="));
            // A term starting with / is matched against folder full paths, returning f2 as a
            // Folder suggestion named by its path.
            Assert.Equal("[{\"FolderId\":\"f2\",\"EntityName\":\"Designers/Forms\",\"EntityType\":\"Folder\",\"Description\":null,\"EntityId\":\"f2\",\"EntityTypeName\":\"TorveNor.ServiceLayer.Services.Folder.Folder\",\"EntityTags\":null}]",
                host.Get("/Search/GetSuggestions?searchTerm=%2FDesigners%2FF"));
            // A plain term matches entity names, and the suggestion carries the entity's tags.
            Assert.Contains("\"EntityId\":\"e1\",\"EntityTypeName\":\"Sample.Order\",\"EntityTags\":[\"urgent\"]", host.Get("/Search/GetSuggestions?searchTerm=Order+1"));
        }
    }
}
