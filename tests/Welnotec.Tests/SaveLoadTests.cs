/*
 * Round-trips the page and form definitions through ObjectGraphSerializer and checks that nothing
 * is lost. Reload is the shared step: it serializes a component and deserializes the bytes into a
 * fresh instance of the same runtime type. The tests use it to compare saved text, component names
 * and ids across two loads, and to walk the loaded containers checking each child's placement and
 * settings. They also confirm that JSON in older key layouts still loads into the current
 * properties.
 */
using System.Linq;
using System.Text;
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.ConfigurationStorage;
using Welnotec.Components;
using Welnotec.Components.Page.Charts;
using Welnotec.Components.Page.ReportViewer;
using Welnotec.Designers.Forms.Containers;
using Xunit;

namespace Welnotec.Tests
{
    public class SaveLoadTests
    {
        [Fact]
        public void PageAndFormSaveAndLoadBackWhole()
        {
            foreach (SilverFormComponentBase definition in new SilverFormComponentBase[] { Definitions.Page(), Definitions.Form() })
            {
                // Components built in code have no id until their first load gives them one.
                SilverFormComponentBase first = Reload(definition);
                // The first reload's saved text is the baseline, so the second save must match it
                // byte for byte as UTF-8 text.
                string saved = Encoding.UTF8.GetString(ObjectGraphSerializer.Serialize(first));
                SilverFormComponentBase second = Reload(first);

                Assert.Equal(saved, Encoding.UTF8.GetString(ObjectGraphSerializer.Serialize(second)));
                // Names come from the original definition, so a child dropped, renamed, retyped or
                // reordered on the way through two loads fails here.
                Assert.Equal(Names(definition), Names(second));
                // Ids given on the first load must survive the second round trip unchanged and in
                // the same traversal order.
                Assert.Equal(first.GetChildrenAndSelf<SilverFormComponentBase>().Select(c => c.ComponentId),
                    second.GetChildrenAndSelf<SilverFormComponentBase>().Select(c => c.ComponentId));
            }
        }

        [Fact]
        public void LoadedContainersKeepTheirPlacements()
        {
            var page = (SilverGrid)Reload(Definitions.Page());
            // Each placement reads Column,ColumnSpan,Row,RowSpan, so "0,2,0,1" is a child in row 0
            // spanning both columns.
            Assert.Equal(new[] { "0,2,0,1", "0,1,1,1", "1,1,1,1" }, page.Children.Select(c => $"{c.Column},{c.ColumnSpan},{c.Row},{c.RowSpan}"));
            Assert.IsType<ChartPart>(((SilverPartContainer)page.Children[1].Child).Child.Child);
            var stack = (SilverVerticalStack)page.Children[2].Child;
            Assert.Equal(new System.Guid("5b0e9a43-3c1f-4d59-9a3e-1f0c2d7b8e61"), ((ChartLegendPart)stack.Children[1].Child).ChartID);
            var tabs = (SilverTabContainer)stack.Children[2].Child;
            Assert.Equal(new[] { 0, 1 }, tabs.Children.Select(c => c.TabIndex));
            Assert.Equal("More", tabs.DefaultTab);

            var form = (SilverCanvas)Reload(Definitions.Form());
            // Eight Left,Top pairs, one per canvas child; the checks below reach children by index
            // 0 to 7 in this order.
            Assert.Equal(new[] { "10,10", "10,50", "10,90", "10,130", "10,300", "400,420", "300,10", "300,100" }, form.Children.Select(c => $"{c.Left},{c.Top}"));
            Assert.Equal(new[] { "NL", "DE", "FR" }, ((SilverCombo)form.Children[1].Child).Items);
            Assert.Equal(new[] { 1, 2 }, ((SilverSplitPanelHorizontal)form.Children[3].Child).Children.Select(c => c.PanelIndex));
            var steps = (SilverWizardPropertyGrid)form.Children[4].Child;
            Assert.Equal("Onward|Back", steps.WizardNextButtonName + "|" + steps.WizardPreviousButtonName);
            var ok = (SilverButton)((SilverHorizontalStack)form.Children[5].Child).Children[0].Child;
            // Joining with pipes lets one assertion show text, outcome path and component name
            // together on failure.
            Assert.Equal("Save|Done|Button: Done", ok.Text + "|" + ok.OutcomePathName + "|" + ok.ComponentName);
            Assert.Equal("Terms apply", ((SilverTextBlock)((SilverScrollBox)form.Children[6].Child).Children.Single().Child).Text);
            Assert.Equal(new[] { "Intro 20,30", "Next 200,150" }, ((SilverWizardPanel)form.Children[7].Child).Children.Select(c => ((SilverFormComponentBase)c.Child).ComponentName + " " + c.Left + "," + c.Top));
        }

        [Fact]
        public void OlderKeyLayoutsLoad()
        {
            // Old layout: ReportViews as comma text, the AllowSettingsPersitance key,
            // ShowFilterButton as 'None' and ViewSwitchMode as 'Tabs', all expected to land in
            // today's properties.
            var report = Definitions.Load<ReportViewerPart>(Definitions.Json("{'ComponentName': 'Orders', 'ReportViews': 'Data, Charts', "
                + "'AllowSettingsPersitance': true, 'ShowFilterButton': 'None', 'ViewSwitchMode': 'Tabs'}"));
            Assert.Equal(Views.Data | Views.Charts, report.ReportViews);
            Assert.Equal(SettingsSaveMode.CurrentView, report.SaveGridSettingsMode);
            Assert.False(report.ShowSearch);
            Assert.Equal(ViewSwitchMode.Button, report.ViewSwitchMode);
            var resaved = Newtonsoft.Json.Linq.JObject.Parse(Encoding.UTF8.GetString(ObjectGraphSerializer.Serialize(report)));
            // The resave writes version 4.
            Assert.Equal(4, (int)resaved["Version"]);
            // The resave drops the ReportViews key, yet the next line loads the same flags back,
            // so they must be saved under another key.
            Assert.Null(resaved["ReportViews"]);
            Assert.Equal(report.ReportViews, Definitions.Load<ReportViewerPart>(ObjectGraphSerializer.Serialize(report)).ReportViews);

            // The older DataName and SelectedItemsDataName keys both feed SelectedItemDataName.
            Assert.Equal("Country", Definitions.Load<SilverCombo>(Definitions.Json("{'DataName': 'Country'}")).SelectedItemDataName);
            Assert.Equal("Country", Definitions.Load<SilverRadioButtonList>(Definitions.Json("{'DataName': 'Country'}")).SelectedItemDataName);
            Assert.Equal("Tags", Definitions.Load<SilverCheckBoxList>(Definitions.Json("{'SelectedItemsDataName': 'Tags'}")).SelectedItemDataName);

            // A button saved before the sync flag keeps its own text and outcome.
            var button = Definitions.Load<SilverButton>(Definitions.Json("{'ComponentName': 'Button: Done', 'Text': 'Submit', 'OutcomePathName': 'Done'}"));
            Assert.Equal("Submit|Done|Button: Done|False", button.Text + "|" + button.OutcomePathName + "|" + button.ComponentName + "|" + button.SyncTextAndPath);
        }

        [Fact]
        public void NewTabContainerWithoutTabsSavesAndLoads()
        {
            // A container holding only a name, with no tabs, must still save and load.
            var tabs = (SilverTabContainer)Reload(new SilverTabContainer { ComponentName = "Tabs" });
            // DefaultTab comes back null or empty, either of which concatenates to nothing after
            // the pipe.
            Assert.Equal("Tabs|", tabs.ComponentName + "|" + tabs.DefaultTab);
        }

        private static SilverFormComponentBase Reload(SilverFormComponentBase definition)
        {
            // CreateInstance uses the runtime type, so a SilverGrid reloads as a SilverGrid; the
            // type needs a public parameterless constructor.
            var loaded = (SilverFormComponentBase)System.Activator.CreateInstance(definition.GetType());
            ObjectGraphSerializer.Deserialize(ObjectGraphSerializer.Serialize(definition), loaded);
            return loaded;
        }

        private static string[] Names(SilverFormComponentBase root)
        {
            // Each entry is type name plus component name, for example "SilverButton:Button:
            // Done".
            return root.GetChildrenAndSelf<SilverFormComponentBase>().Select(c => c.GetType().Name + ":" + c.ComponentName).ToArray();
        }
    }
}
