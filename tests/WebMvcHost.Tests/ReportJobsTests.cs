/*
 * Runs the portal's HtmlPage Page controller end to end over HTTP against fixed report data and
 * checks both the answers and the JSON tables the host writes back. ReportHost seeds the data
 * folder before the server starts: it copies the app's App_Data, writes the Tables strings, then
 * appends further reports, a parts page, an action, a flow and designer elements. xUnit builds one
 * ReportHost for the test class and hands it to every test, so tables written by one test (saved
 * reports, favourites, outbox, folder data) stay for the tests that run after it. Most tests first
 * call Context() to open a report context on r1, then pass its id to the drill, chart and matrix
 * actions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Text;
using Newtonsoft.Json.Linq;
using TorveNor.Design.Flow.Service.Execution;
using TorveNor.Design.Report;
using TorveNor.Design.Report.Matrix.IntersectionTemplate;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Actions.Common;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using TorveNor.ServiceLayer.Services.ContextData;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.StandIn;
using Welnotec.Components;
using Welnotec.Components.Page;
using Welnotec.Components.Page.Charts;
using Welnotec.Components.Page.Matrix;
using Welnotec.Components.Page.ReportViewer;
using Welnotec.Components.Page.Tiles;
using Xunit;

namespace WebMvcHost.Tests
{
    /// <summary>010 at 127.0.0.1:19150/h, signed in as admin@example.com, over the app's App_Data and a report (rows, matrix,
    /// tile, chart, calendar), an entity with actions, a folder with data, knowledge base entries, designer elements and a page of parts;
    /// its requests go to the HtmlPage area's Page controller.</summary>
    public sealed class ReportHost : PortalHost
    {
        /// <summary>
        /// Port 19150 and VirtualDirectory h match the BaseUri the base class builds from the same
        /// port and "/h"; the PlatformServer gets its own HTTPS and watcher ports next to it.
        /// </summary>
        public ReportHost() : base(19150, "/h", "HttpEndpointPort=19150 HttpsEndpointPort=19154 VirtualDirectory=h WatcherSocketPort=19153", true) { }

        /// <summary>
        /// The base constructor points PlatformStore at Data before calling this, so Rows and
        /// Element write into the same folder the host reads.
        /// </summary>
        protected override void Seed()
        {
            // The app's own App_Data files are copied first, so that the Store calls below replace
            // any table of the same name.
            foreach (string file in Directory.GetFiles(Path.Combine(App, "App_Data")))
                File.Copy(file, Path.Combine(Data, Path.GetFileName(file)));
            // Single quotes in these strings become double quotes in Store, which keeps the JSON
            // readable inside C# literals.
            foreach (KeyValuePair<string, string> table in Tables)
                Store(table.Key, table.Value);

            // A report over a type with two String fields, offering two dimensions; the open orders grouped by status and name.
            Store("reports", Tables["reports"].TrimEnd(']') + ",{'ReportId':'r2','Name':'Tasks','FolderId':'f5','Fields':[{'Name':'Owner','FullTypeName':'Samples.Task'}," +
                "{'Name':'Title','FullTypeName':'Samples.Task'}],'Dimensions':[{'DimensionTypeName':'Text'},{'DimensionTypeName':'First letter'}]}," +
                "{'ReportId':'r3','Name':'Open orders','FolderId':'f6','Configuration':{'Groups':['Status','Name']},'MatrixSumField':'Amount','Matrix':{'Columns':[{'Name':'Total','DimensionType':'Totals'}]}," +
                "'Rows':[{'Data':[{'Name':'Name','OutputValue':'Alpha'},{'Name':'Status','OutputValue':'Open'},{'Name':'Amount','OutputValue':10}]},{'Data':[{'Name':'Name','OutputValue':'Gamma'},{'Name':'Status','OutputValue':'Open'},{'Name':'Amount','OutputValue':5}]}]}]");
            // A page of parts in folder f5 (under f3), with its data, an action, and the flow its tile runs.
            Rows("folders", new Folder { FolderID = "f5", EntityName = "Parts", EntityFolderID = "f3", FullPath = "Reports/Parts", FolderData = new[] { new DataPair("Owner", "Ann") },
                Pages = new ViewPageData[] { new SilverlightPortalPage { ViewPageName = "Parts", ConfigurationStorageID = "page-parts", Order = 1 } } });
            // The action's EntityID is the folder f5, so the page's actions bar offers "rename".
            Rows("actions", new StoredAction { EntityID = "f5", ActionTypes = new[] { EntityActionType.Execute },
                Action = new GetStringAction { Name = "Rename", ActionUniqueName = "rename", Category = "Edit", Tp = typeof(GetStringAction).FullName } });
            // FormIds ties the flow to the form-tile element written below, which is what the
            // page's tile opens.
            Rows("flows", new FlowDefinition { FlowId = "flow-tile", FormIds = new[] { "form-tile" } });
            // Element ids here match the flow's form id and the ConfigurationStorageID of folder
            // f5's page.
            Element("form-tile", PageFormHost.Grid(new SilverTextBlock { Text = "Tile form" }));
            // Every chart, matrix and text part reads report r1; the other parts have no report
            // and draw on folder f5 itself.
            Element("page-parts", PageFormHost.Grid(new PieChartPart { ReportId = "r1", ChartInfo = new ChartInfo { Title = "By status", ChartType = ChartType.PieChart } },
                new CounterChartPart { ReportId = "r1", ChartInfo = new ChartInfo { Title = "Count", ChartType = ChartType.CounterChart } },
                new MatrixPart { ReportId = "r1" }, new AbstractMetroTileSilverPart { FlowId = "flow-tile", Title = "Start" }, new TextOutputReportViewer { DefaultReportID = "r1" },
                new FolderTreePart(), new NavigateToParentFolder { Text = "Up" }, new FolderActionsBarPart(), new FolderHeaderDataPart()));
        }

        /// <summary>
        /// Stores a designer element whose registration id and name are both the given id.
        /// </summary>
        private static void Element(string id, Welnotec.Designers.Forms.Containers.SilverGrid root)
        {
            // The page built by PageFormHost.Page is kept as UTF-8 bytes of its text form in the
            // element's Data.
            Rows("elements", new StoredElement { Data = Encoding.UTF8.GetBytes(PageFormHost.Page(root).ToString()), Registration = new ElementRegistration { ComponentRegistrationId = id, Name = id } });
        }

        /// <summary>
        /// Gets an action of the Page controller below the virtual directory and insists on 200 OK.
        /// </summary>
        public string Get(string action)
        {
            string body = Browser.Get("/HtmlPage/Page/" + action);
            // The body is the assertion message, so a failing request shows the server's answer.
            Assert.True(Browser.Status == HttpStatusCode.OK, body);
            return body;
        }

        /// <summary>
        /// Unlike Get it does not check the status, so tests that expect an error answer post
        /// through here and read Browser.Status themselves.
        /// </summary>
        public string Post(string action, string form) { return Browser.Post("/HtmlPage/Page/" + action, form); }

        /// <summary>
        /// Reads a table as the host last wrote it, as a raw JSON array.
        /// </summary>
        public JArray Table(string name) { return JArray.Parse(Stored(name)); }

        /// <summary>
        /// Report r1 has three rows whose Amounts (Alpha 10 Open, Beta 20 Closed, Gamma 5 Open)
        /// give Open a total of 15 and Closed 20; the tests below check those sums.
        /// </summary>
        private static readonly Dictionary<string, string> Tables = new Dictionary<string, string>
        {
            ["reports"] = @"[{'ReportId':'r1','Name':'Orders','FolderId':'f3','Configuration':{'Groups':['Status']},
                'Columns':[{'Title':'Name','FieldName':'Name'},{'Title':'Status','FieldName':'Status'},{'Title':'Amount','FieldName':'Amount'}],
                'Rows':[{'Data':[{'Name':'Name','OutputValue':'Alpha'},{'Name':'Status','OutputValue':'Open'},{'Name':'Amount','OutputValue':10}],'EntityActions':[{'EntityID':'e1'}],'PreviewText':'Alpha is due'},
                        {'Data':[{'Name':'Name','OutputValue':'Beta'},{'Name':'Status','OutputValue':'Closed'},{'Name':'Amount','OutputValue':20}],'EntityActions':[{'EntityID':'e2'}]},
                        {'Data':[{'Name':'Name','OutputValue':'Gamma'},{'Name':'Status','OutputValue':'Open'},{'Name':'Amount','OutputValue':5}],'EntityActions':[{'EntityID':'e3'}]}],
                'Matrix':{'Rows':[{'DimensionId':'d-open','Name':'Open','IsDataSelectionDimension':true},{'DimensionId':'d-closed','Name':'Closed','IsDataSelectionDimension':true}],'Columns':[{'DimensionId':'d-total','Name':'Total','DimensionType':'Totals'}]},
                'MatrixSumField':'Amount','Tiles':[{'Id':'t1','Name':'Open','TileDataInformation':{'Field':'Status'}}],'Charts':[{'Title':'By status','ChartType':'PieChart'}],
                'CalendarItems':[{'StartDate':'2026-12-05T10:00:00','Title':'Alpha due','EntityId':'e1'}],'Fields':[{'Name':'Status','FullTypeName':'System.String'}]}]",
            ["entities"] = "[{'Id':'e1','EntityName':'Alpha','EntityDescription':'The Alpha order','TypeName':'Samples.Order','FolderID':'f3'}]",
            ["actions"] = @"[{'EntityID':'e1','ActionTypes':['Execute'],'Action':{'$type':'TorveNor.ServiceLayer.Actions.Common.GetStringAction, TorveNor','Name':'Set Title','ActionUniqueName':'set-title','Category':'Edit','Tp':'TorveNor.ServiceLayer.Actions.Common.GetStringAction'}},
                {'EntityID':'e1','ActionTypes':['Execute'],'Action':{'$type':'TorveNor.ServiceLayer.Actions.Common.FolderEntityBrowseSearchAction, TorveNor','Name':'Browse','ActionUniqueName':'browse','Category':'Edit','Tp':'TorveNor.ServiceLayer.Actions.Common.FolderEntityBrowseSearchAction'}},
                {'EntityID':'e1','ActionTypes':['Navigate'],'Action':{'$type':'TorveNor.ServiceLayer.Actions.Common.OpenUrlAction, TorveNor','Name':'Open Site','ActionUniqueName':'open-site','Category':'Go','Tp':'TorveNor.ServiceLayer.Actions.Common.OpenUrlAction'}}]",
            ["folders"] = "[{'FolderID':'f2','EntityName':'Forms','FullPath':'Forms'},{'FolderID':'f3','EntityName':'Reports','FullPath':'Reports'}," +
                "{'FolderID':'f4','EntityName':'Ann','FullPath':'Ann','FolderData':[{'Name':'FirstName','OutputValue':'Ann'},{'Name':'City','OutputValue':'Oslo'},{'Name':'Notes','OutputValue':'old'}]}]",
            ["knowledgebase"] = "[{'Id':'k1','Title':'How to close an order','Content':'Press Close.','ItemType':'Article','FolderId':'f3'},{'Id':'k2','Title':'Holidays','Content':'None.','ItemType':'News','FolderId':'f3'}]",
            ["elements"] = "[{'Registration':{'ComponentRegistrationId':'el1','Name':'Order Flow','EntityFolderID':'f2','ElementAttribute':['Flow']},'Tags':['orders'],'CreatedOn':'2026-01-01T00:00:00','ModifiedOn':'2026-02-01T00:00:00'," +
                "'PreviewImage':'iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAEUlEQVR4nGP4z8AARAxg8j8AG/ID/fPnS7EAAAAASUVORK5CYII='}," +
                "{'Registration':{'ComponentRegistrationId':'el2','Name':'Orders Report','EntityFolderID':'f2','ElementAttribute':['Report']},'Tags':[],'CreatedOn':'2026-01-02T00:00:00','ModifiedOn':'2026-02-02T00:00:00'}]",
        };
    }

    /// <summary>Reports, pages, matrices, tiles, calendars, action menus, printing, folder data and the designer folder over HTTP, on the data of <see cref="ReportHost"/>.</summary>
    public class ReportJobsTests : IClassFixture<ReportHost>
    {
        /// <summary>
        /// The single host shared by every test of the class.
        /// </summary>
        private readonly ReportHost host;

        public ReportJobsTests(ReportHost host)
        {
            this.host = host;
        }

        private string Context()
        {
            // Each call opens a fresh context on report r1 in folder f3 and returns the "context"
            // id from the grid JSON.
            return (string)JObject.Parse(host.Get("DisplayGridPage?reportId=r1&folderId=f3"))["context"];
        }

        /// <summary>The link of a tile view to its text output, as the host's Get takes it.</summary>
        private static string TextLink(string view)
        {
            // Takes the first link marked class="text" to the Page controller; HtmlDecode turns
            // &amp; back into &, so the result can go straight to ReportHost.Get.
            return WebUtility.HtmlDecode(view.Split(new[] { "class=\"text\" href=\"/h/HtmlPage/Page/" }, StringSplitOptions.None)[1].Split('"')[0]);
        }

        private static string[] Column(JToken rows, string name)
        {
            // A missing field gives null for that row rather than an error.
            return rows.Select(r => (string)r[name]).ToArray();
        }

        [Fact]
        public void ReportViewerRunsPicksSavesAndMarksFavourites()
        {
            // The run page links to the grid data, with & written as &amp; in the HTML.
            Assert.Contains("DisplayGridPage?reportId=r1&amp;folderId=f3", host.Get("RunReport?reportID=r1&folderID=f3"));
            Assert.Contains("RunReport?reportID=r1&amp;folderID=f3\">Orders</a>", host.Get("DisplayReportView?defaultReportId=r1&defaultFolderId=f3&currentFolderID=f3"));

            // SaveAsMyCopy stores a new report under the given name, which then shows in the
            // reports table.
            Assert.Contains("<h3>My orders</h3>", host.Post("OnSaveReport", "ReportID=r1&FolderId=f3&ReportName=My+orders&saveReportMode=SaveAsMyCopy"));
            Assert.Contains("My orders", host.Table("reports").Select(r => (string)r["Name"]));

            Assert.Equal("true", host.Post("AddReportToFavorites", "reportId=r1&folderId=f3"));
            // a1 is the account id the favourite is recorded under for the signed-in user.
            Assert.Equal(new[] { "a1" }, host.Table("reports").First(r => (string)r["ReportId"] == "r1")["FavoriteOf"].Select(a => (string)a));
            host.Post("RemoveReportFromFavorites", "reportId=r1&folderId=f3");
            // Removing leaves FavoriteOf as an empty list rather than dropping the field.
            Assert.Empty(host.Table("reports").First(r => (string)r["ReportId"] == "r1")["FavoriteOf"]);
        }

        [Fact]
        public void GridJsonPagesFiltersAndDrillsIntoTilesDataPointsCellsAndTheLog()
        {
            // Sorting by Amount descending orders the rows 20, 10, 5, that is Beta, Alpha, Gamma.
            JObject all = JObject.Parse(host.Get("DisplayGridPage?reportId=r1&folderId=f3&instanceId=g1&sidx=Amount&sord=desc"));
            Assert.Equal(new[] { "Beta", "Alpha", "Gamma" }, Column(all["rows"], "Name"));
            // A row id is the instance id, an underscore and the row's entity id: g1 and e2 for
            // Beta.
            Assert.Equal("g1_e2", (string)all["rows"][0]["id"]);

            // filterByData takes field:value; Status:Open keeps Alpha and Gamma in their stored
            // order.
            JObject open = JObject.Parse(host.Get("DisplayGridPage?reportId=r1&folderId=f3&filterByData=Status:Open"));
            Assert.Equal(new[] { "Alpha", "Gamma" }, Column(open["rows"], "Name"));

            string context = Context();
            // The tile named Open yields the same two rows through the context.
            Assert.Equal(new[] { "Alpha", "Gamma" }, Column(JObject.Parse(host.Get("DisplayGridPageForTile?reportId=r1&folderId=f3&TileName=Open&TileType=Open&reportContextId=" + context))["rows"], "Name"));
            // The data point Closed drills to its one row, Beta.
            Assert.Equal(new[] { "Beta" }, Column(JObject.Parse(host.Get("ShowReportForDataPointChart?id=c&reportId=r1&folderId=f3&reportSearchKey=Closed&reportContextId=" + context))["rows"], "Name"));

            // matrix=%7B%7D is an empty JSON object; the first data-cell in the answer is the Open
            // row's total.
            string matrix = host.Get("LoadMatrixReport?matrix=%7B%7D&folderId=f3&reportId=r1&componentId=c1");
            string cell = matrix.Split(new[] { "data-cell=\"" }, StringSplitOptions.None)[1].Split('"')[0];
            string matrixContext = matrix.Split(new[] { "data-context=\"" }, StringSplitOptions.None)[1].Split('"')[0];
            // The cell id and the matrix's own context id together drill into the cell's rows.
            Assert.Equal(new[] { "Alpha", "Gamma" }, Column(JObject.Parse(host.Get("ShowReportForCell?reportId=r1&folderId=f3&id=" + cell + "&reportContextId=" + matrixContext))["rows"], "Name"));

            // An unknown output mode is posted without a status check; the next line expects it to
            // appear in the log.
            host.Post("GetTextReportOutput", "reportId=r1&folderId=f3&outputMode=NoSuchMode");
            // The log viewer's last entry must name the bad mode.
            Assert.Contains("NoSuchMode", (string)JObject.Parse(host.Get("GetLogViewerPartData"))["data"].Last["Message"]);
        }

        [Fact]
        public void TextAndBlurbOutputListTheRowsOfTheReportOrOfATile()
        {
            // Text output writes each row's values joined by spaces, in column order.
            string text = host.Get("GetTextReportOutput?reportId=r1&folderId=f3&outputMode=Text&instanceID=i1&rowPerPage=10");
            Assert.Contains("<li>Beta Closed 20</li>", text);
            string blurb = host.Get("GetTextReportOutput?reportId=r1&folderId=f3&outputMode=Blurb&instanceID=i1&rowPerPage=10");
            // Blurb output lists the rows' PreviewText, which only Alpha has, so Beta is absent.
            Assert.Contains("<li>Alpha is due</li>", blurb);
            Assert.DoesNotContain("Beta", blurb);
            // A drill-mode view in DataDrillText answers with a link; the link's target holds the
            // blurb list.
            string drill = host.Get("RenderReportView?ReportID=r1&FolderId=f3&InstanceID=i1&InitialData=%7B%7D&IsDrillMode=true&DataDrillModeType=DataDrillText");
            Assert.Contains("<li>Alpha is due</li>", host.Get(System.Net.WebUtility.HtmlDecode(drill.Split(new[] { "href=\"/h/HtmlPage/Page/" }, StringSplitOptions.None)[1].Split('"')[0])));
        }

        [Fact]
        public void ChartsShowTheChartAndSumTheRows()
        {
            // The chart's type comes back in a data-type attribute.
            Assert.Contains("data-type=\"PieChart\"", host.Get("DisplayChartForReport?chartName=By+status&reportId=r1&folderId=f3&chartType=PieChart&height=200&width=300"));
            // "Line Chart" with a space is accepted and rendered as LineChart.
            Assert.Contains("data-type=\"LineChart\"", host.Get("DisplayChartForReport?chartName=Amounts&reportId=r1&folderId=f3&chartType=Line+Chart&height=200&width=300&fieldName=Amount"));
            JObject data = JObject.Parse(host.Post("GetChartArray", "reportId=r1&folderId=f3&putAnyGroupOverXIntoOtherCategory=false&groupsOverXCount=0&useMatrixAsSource=false"));
            // Grouped by Status the keys are Open and Closed, in order of first appearance.
            Assert.Equal(new[] { "Open", "Closed" }, data["key"].Select(k => (string)k));
            // Summed amounts: Open 10 + 5 = 15, Closed 20.
            Assert.Equal(new[] { 15.0, 20.0 }, data["dat"].Select(k => (double)k));
            // Report r3 groups Status then Name; the Open series at drill level 0 gives one key,
            // Open, with 10 + 5 = 15.
            JObject series = JObject.Parse(host.Post("GetChartArray", "reportId=r3&folderId=f6&putAnyGroupOverXIntoOtherCategory=false&groupsOverXCount=0&useMatrixAsSource=false&seriesName=Open&currentDrillLevel=0"));
            Assert.Equal("Open 15", string.Join(",", series["key"]) + " " + string.Join(",", series["dat"]));
            // %5B%22Status%22%5D is the JSON array ["Status"]; the answer carries series names and
            // data keyed by group.
            JObject source = JObject.Parse(host.Post("SmartUpdateReportContext", "contextId=" + Context() + "&groups=%5B%22Status%22%5D&sorts=%5B%5D&rowsPerPage=10"));
            Assert.Equal(new[] { "Total" }, source["series"].Select(k => (string)k));
            Assert.Equal(new[] { "Open", "Closed" }, ((JObject)source["data"]).Properties().Select(p => p.Name));
            JObject byName = JObject.Parse(host.Post("SmartUpdateReportContext", "contextId=" + Context() + "&groups=%5B%22Name%22%5D&sorts=%5B%5D&rowsPerPage=10"));
            // Grouping by Name gives one entry per row, and Gamma's Total value is its amount, 5.
            Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, ((JObject)byName["data"]).Properties().Select(p => p.Name));
            Assert.Equal(5.0, (double)byName["data"]["Gamma"]["Total"][0]["Value"]);
            // Each of these chart kinds is drawn for an ad hoc chart over Amount.
            foreach (string kind in new[] { "Gauges", "CounterChart", "CountersChart", "BulletChart" })
                Assert.Contains("data-type=\"" + kind + "\"", host.Get("DisplayChartForReport?chartName=Ad+hoc&reportId=r1&folderId=f3&chartType=" + kind + "&height=200&width=300&fieldName=Amount"));
        }

        /// <summary>The address (below the virtual directory) of the first link of a page to an action.</summary>
        private static string Link(string page, string action)
        {
            // Splits the page at every href starting with /h, keeps each address up to its closing
            // quote and returns the first that names the action, HTML-decoded.
            return WebUtility.HtmlDecode(page.Split(new[] { "href=\"/h" }, StringSplitOptions.None).Select(h => h.Split('"')[0]).First(h => h.Contains(action)));
        }

        [Fact]
        public void APageShowsItsReportPartsFromTheStore()
        {
            // Folder f5's page is the page-parts element seeded by ReportHost.
            string page = host.Get("Index?folderId=f5&isSLPage=false");
            Assert.Contains("data-type=\"PieChart\"", page);
            Assert.Contains("data-type=\"CounterChart\"", page);
            // The chart link's query is posted as the form body, split from its path at the '?'.
            string[] chart = Link(page, "GetChartArray").Split('?');
            Assert.Equal(new[] { 15.0, 20.0 }, JObject.Parse(host.Browser.Post(chart[0], chart[1]))["dat"].Select(k => (double)k));
            // The matrix part shows Open's total, 15, next to its row header; a cell id is two
            // integers joined by an underscore.
            Assert.Matches("Open</th>\\s*<td data-cell=\"-?\\d+_-?\\d+\">15</td>", page);
            // rowPerPage is added to the link so the text list has a page size.
            Assert.Contains("<li>Beta Closed 20</li>", host.Browser.Get(Link(page, "GetTextReportOutput") + "&rowPerPage=10"));
            // The tile runs flow-tile, whose form shows "Tile form".
            Assert.Contains("Tile form", host.Browser.Get(Link(page, "ExecuteRunFlowAction")));
        }

        [Fact]
        public void APageShowsItsFolderTreeDataActionsAndWayUp()
        {
            string page = host.Get("Index?folderId=f5&isSLPage=false");
            // The tree answers JSON listing root folders, among them Reports.
            Assert.Contains("\"EntityName\":\"Reports\"", host.Browser.Post(Link(page, "GetMyRootFoldersForTree"), ""));
            // Folder f5's data pair Owner=Ann is shown as a definition list.
            Assert.Contains("<dt>Owner</dt><dd>Ann</dd>", page);
            Assert.Contains("data-action=\"rename\"", page);
            // Browser does not follow redirects, so Location holds where going up leads: the path
            // of f5's parent f3.
            host.Browser.Get(Link(page, "NavigateToFolder"));
            Assert.EndsWith("/Path/Reports", host.Browser.Location);
        }

        [Fact]
        public void MatrixRendersFiltersHidesShowsIntersectionsAndOffersFields()
        {
            // The rendered matrix shows Open 10 + 5 = 15 and Closed 20.
            string matrix = host.Get("RenderMatrixView?reportId=r1&folderId=f3&InstanceID=i1&componentId=c1&initialData=%7B%7D");
            Assert.Matches("Open</th>\\s*<td data-cell=\"-?\\d+_-?\\d+\">15</td>", matrix);
            Assert.Matches("Closed</th>\\s*<td data-cell=\"-?\\d+_-?\\d+\">20</td>", matrix);

            string context = Context();
            // Searching "clo" leaves only the Closed dimension.
            Assert.DoesNotContain("Open", host.Get("FilterMatrixSearch?matrix=%7B%7D&folderId=f3&componentId=c1&searchText=clo&reportContextId=" + context));
            // Hiding the Closed row drops it from the answer; asking again with isHide=false
            // brings it back.
            string hidden = host.Get("ShowHideMatrixRowCol?folderId=f3&reportId=r1&componentId=c1&reportContextId=" + context + "&dimentionName=Closed&typeOfCell=Row&isHide=true");
            Assert.DoesNotContain("Closed", hidden);
            Assert.Contains("Closed", host.Get("ShowHideMatrixRowCol?folderId=f3&reportId=r1&componentId=c1&reportContextId=" + context + "&dimentionName=Closed&typeOfCell=Row&isHide=false"));
            // The add wizard offers r1's field Status.
            Assert.Contains("<li class=\"field\">Status</li>", host.Get("RunAddWizard?componentId=c1&isRestore=false&reportContextId=" + context));
            // Dimensions come from r2's Fields and Dimensions for Samples.Task; each div's text
            // ends in a space.
            Assert.Equal(new[] { "Text ", "First letter " }, Regex.Matches(host.Get("GetDimensionsForType?typeName=Samples.Task&field=Owner&isRowDimension=true"), ">([^<]*)</div>").Cast<Match>().Select(m => m.Groups[1].Value));
            // %5B0%5D is [0]: the intersection's values and actions bind as indexed lists.
            Assert.Contains("<dt>Status</dt><dd>Open</dd>", host.Get("RenderMatrixIntersectiondata?intersectionType=Data&values%5B0%5D.Name=Status&values%5B0%5D.OutputValue=Open&entityReportActions%5B0%5D.EntityID=e1"));
            // The intersection's actions for e1 include the Navigate action open-site.
            Assert.Contains("data-action=\"open-site\"", host.Get("ShowMatrixIntersectionDataActions?componentId=c1&entityId=e1&entityTypeName=Samples.Order"));
        }

        [Fact]
        public void TilesListTheReportsTilesAndOpenTheirRows()
        {
            // The tiles view lists r1's tile t1.
            string tiles = host.Get("RenderTilesView?ReportID=r1&FolderId=f3&InstanceID=i1");
            Assert.Contains("<li data-tile=\"t1\">", tiles);
            Assert.Contains("DisplayGridPageForTile?reportId=r1&amp;folderId=f3&amp;TileId=t1", host.Get("RenderReportForTile?TileId=t1&TileName=Open&ReportId=r1&FolderId=f3&TileType=Open&reportContextId=x&componentId=c1"));
            // The tile's text link lists only the Open rows, so Gamma is there and Beta is not.
            string text = host.Get(TextLink(tiles));
            Assert.Contains("<li>Gamma Open 5</li>", text);
            Assert.DoesNotContain("Beta", text);
            // The tile report view reached through a context gives the same Open rows.
            string data = host.Get(TextLink(host.Get("RenderTileReportView?TileType=Open&ReportId=r1&FolderId=f3&componentId=c1&reportContextId=" + Context())));
            Assert.Contains("<li>Gamma Open 5</li>", data);
            Assert.DoesNotContain("Beta", data);
        }

        [Fact]
        public void CalendarMonthCountsTheItemsOfEachDay()
        {
            // The month view for the seeded calendar item's month, through a fresh context.
            string month = host.Get("RenderCalanderView?reportContextId=" + Context() + "&instanceId=i1&date=2026-12-01");
            // The item's day shows its day number and a count of one item.
            Assert.Contains("data-date=\"2026-12-05\">5<span class=\"items\">1</span>", month);
            // The following day has no items, so its cell ends right after the number.
            Assert.Contains("data-date=\"2026-12-06\">6</td>", month);
        }

        [Fact]
        public void ActionMenusShowTheAllowedActionsOfTheAskedCategories()
        {
            // %5B%22Edit%22%5D is ["Edit"]; only set-title is offered, though browse shares the
            // Edit category and open-site is in Go.
            string menu = host.Get("GetFilteredActions?instanceID=i1&actionEntityName=Samples.Order&actionEntityID=e1&folderId=f3&actionCategoriesToFilter=%5B%22Edit%22%5D");
            Assert.Contains("data-action=\"set-title\"", menu);
            Assert.DoesNotContain("browse", menu);
            Assert.DoesNotContain("open-site", menu);
            // The row description is e1's EntityDescription.
            Assert.Contains("<p class=\"description\">The Alpha order</p>", host.Get("GetReportRowDescriptionAndAction?instanceID=i1&actionEntityName=Samples.Order&actionEntityID=e1&folderId=f3"));
        }

        [Fact]
        public void PrintExportsTheRowsAndEmailIsRecorded()
        {
            // The preview answers the new export's id as a JSON string.
            string id = (string)JToken.Parse(host.Post("PrintButtonPreview", "currentFolderId=f3&reportId=r1&outputmode=Grid&printExporterType=html"));
            JToken export = host.Table("exports").First(e => (string)e["Id"] == id);
            // The export's Contents are Base64 of the HTML table with one row per report row.
            Assert.Contains("<tr><td>Beta</td><td>Closed</td><td>20</td></tr>", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String((string)export["Contents"])));

            string window = host.Get("GetSendEmailWindow?instanceId=i1&currentFolderId=f3&reportId=r1&outputmode=Text&printExporterType=excel");
            // The email window carries the export's id in a hidden ExportedFolderId field.
            string exported = window.Split(new[] { "name=\"ExportedFolderId\" value=\"" }, StringSplitOptions.None)[1].Split('"')[0];
            host.Post("SendExportedFileInEmail", "ExportedFolderId=" + exported + "&To=ann%40example.com&Subject=Orders&Message=Here");
            // A message with an empty To is refused with BadRequest and an error list.
            Assert.Contains("<li>To not specified</li>", host.Post("SendExportedFileInEmail", "ExportedFolderId=" + exported + "&To=&Subject=Orders"));
            Assert.Equal(HttpStatusCode.BadRequest, host.Browser.Status);
            // Only the first, valid message reaches the outbox.
            JToken mail = host.Table("outbox").Single();
            Assert.Equal("ann@example.com", (string)mail["To"]);
            Assert.Equal(exported, (string)mail["ExportId"]);
        }

        [Fact]
        public void FolderDataDocumentsCommentsChatKnowledgeBaseAndAccountInfoAreStored()
        {
            // The document is sent as a file name, a comma and the URL-encoded Base64 of its
            // bytes.
            host.Post("AddDocument", "folderId=f3&title=Note&description=A+note&document=note.txt," + WebUtility.UrlEncode(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("hello"))));
            Assert.Equal("Note", (string)host.Table("documents").Single()["Document"]["DocumentName"]);
            host.Post("AddComment", "folderId=f3&description=Quick+one&commentType=QuickComment");
            Assert.Equal("Quick one", (string)host.Table("comments").Single()["CommentDescription"]);

            // The chat part view names its chat folder in a data-chat attribute.
            string chat = host.Get("OpenChatPartView?folderId=f3&componentId=c1").Split(new[] { "data-chat=\"" }, StringSplitOptions.None)[1].Split('"')[0];
            host.Post("ChatPartSendAction", "chatFolderId=" + chat + "&Message=Hello+there");
            // Messages since the beginning show the sender's user name before the text.
            Assert.Contains("<b>admin@example.com</b> Hello there", host.Get("ChatMessageRefresh?days=Beginning&component=c1&chatID=" + chat));
            Assert.Contains("data-account=\"a1\"", host.Get("refreshChatParticipantsView?componentId=c1&folderId=f3"));

            // Filtering by News returns k2 and leaves out the Article k1.
            Assert.Contains("data-item=\"k2\"", host.Get("SearchKnowledeBaseItemsByType?kbType=News&folderId=f3"));
            Assert.DoesNotContain("k1", host.Get("SearchKnowledeBaseItemsByType?kbType=News&folderId=f3"));

            // The saved account form is sent back with the new City value.
            Assert.Contains("value=\"Bergen\"", host.Post("SaveAccountInfo", "FolderID=f4&FirstName=Anna&City=Bergen"));
            // The Notes change is held in the session first and only written when SaveFolderData
            // runs; without that call the table keeps "old".
            host.Post("StoreDataPairInSession", "originalText=old&currentText=new+notes&Dataname=Notes");
            Assert.Equal("f4", host.Post("SaveFolderData", "folderId=f4"));
            JToken data = host.Table("folders").First(f => (string)f["FolderID"] == "f4")["FolderData"];
            // FolderData keeps its stored order: FirstName, City, Notes.
            Assert.Equal(new[] { "Anna", "Bergen", "new notes" }, data.Select(d => (string)d["OutputValue"]));
        }

        [Fact]
        public void DesignerFolderListsFiltersAndPreviewsItsElements()
        {
            string folder = host.Get("RenderDesignerFolderView?folderId=f2&componentId=c1&InstanceId=i1");
            // The Flow filter counts one element, el1.
            Assert.Contains(">Flow (1)</a>", folder);
            Assert.Contains("<li data-entity=\"el2\" data-type=\"Report\">Orders Report</li>", folder);

            // Filtering by Flow and searching "order" keeps el1 and drops the Report el2.
            string flows = host.Get("DoDesignerFiltering?folderid=f2&componentid=c1&filterby=Flow&searchText=order&sortby=Name");
            Assert.Contains("ShowPreview?entityid=el1", flows);
            Assert.DoesNotContain("el2", flows);
            // The preview links to the element's PreviewImage.
            Assert.Contains("ShowPreviewImage?elementRegistrationID=el1", host.Get("ShowPreview?entityid=el1"));
            // With one item a page, exactly one preview link is rendered.
            Assert.Single(Regex.Matches(host.Get("RenderDesignerItem?folderid=f2&componentid=c1&sortby=Name&numberOfItemsOnOnepage=1"), "ShowPreview\\?entityid="));
        }

        [Fact]
        public void GridPagesThroughAnExistingContext()
        {
            // Two rows a page over three rows leaves Gamma alone on page 2.
            JObject second = JObject.Parse(host.Get("DisplayGridPage?reportId=r1&folderId=f3&numberOfRowsPerPage=2&currentPage=2&reportContextId=" + Context()));
            Assert.Equal(new[] { "Gamma" }, Column(second["rows"], "Name"));
            Assert.Equal(2, (int)second["page"]);

            // Tile and data-point drills answer the page asked for.
            string onePerPage = (string)JObject.Parse(host.Get("DisplayGridPage?reportId=r1&folderId=f3&numberOfRowsPerPage=1"))["context"];
            // A context of one row a page, so the tile's two Open rows span two pages.
            JObject tile = JObject.Parse(host.Get("DisplayGridPageForTile?reportId=r1&folderId=f3&TileName=Open&TileType=Open&page=2&reportContextId=" + onePerPage));
            // Page 2 of the Open tile holds Gamma, and the total is 2 pages.
            Assert.Equal("Gamma 2 of 2", string.Join(",", Column(tile["rows"], "Name")) + " " + tile["page"] + " of " + tile["total"]);
            // Page 2 of the Open data point comes back with no rows.
            Assert.Empty(JObject.Parse(host.Get("ShowReportForDataPointChart?id=c&reportId=r1&folderId=f3&reportSearchKey=Open&page=2&reportContextId=" + Context()))["rows"]);
        }

        [Fact]
        public void ChartResortsGroupsHoldingFewerBarsThanAsked()
        {
            // groupsOverXCount=3 with only two Status groups, Open and Closed; with shldResort the
            // answer has no keys.
            JObject data = JObject.Parse(host.Post("GetChartArray", "reportId=r1&folderId=f3&putAnyGroupOverXIntoOtherCategory=true&groupsOverXCount=3&useMatrixAsSource=false&shldResort=true"));
            // The request still succeeds with 200 OK.
            Assert.Equal(HttpStatusCode.OK, host.Browser.Status);
            Assert.Empty(data["key"]);
        }
    }
}
