/*
 * Checks the data that the PropertyEditorDataProviderAttribute on designer properties hands a
 * property editor. EditorData finds the single attribute on the named property by reflection and
 * asks it for data with an empty MemberInformation; the test then checks the lists and flags
 * several controls give.
 */
using System.Collections.Generic;
using System.Linq;
using Decisions.Silverlight.UI.Controls;
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using Welnotec.Components;
using Welnotec.Designers.Flows.Executioner;
using Welnotec.Designers.Forms.Containers;
using Xunit;

namespace Welnotec.Tests
{
    public class EditorDataTests
    {
        /// <summary>What the designer hands the editor of a property: the data of its provider attribute.</summary>
        private static Dictionary<string, object> EditorData(object target, string property)
        {
            // Single throws unless the property carries exactly one such attribute.
            var provider = target.GetType().GetProperty(property).GetCustomAttributes(true).OfType<PropertyEditorDataProviderAttribute>().Single();
            return provider.GetEditorData(target, new MemberInformation());
        }

        [Fact]
        public void EditorDataProvidersGiveTheirLists()
        {
            var grid = new SilverDynamicDataGrid { Fields = new[] { "Name", "Total" }, FieldTypes = new[] { "System.String", "System.Decimal" } };
            Dictionary<string, object> columns = EditorData(grid, "Columns");
            Assert.Equal(grid.Fields, columns["fields"]);
            Assert.Equal(grid.FieldTypes, columns["types"]);
            Assert.False((bool)columns["DisableAdd"]);
            Assert.Equal(grid.Fields, EditorData(grid, "LinkText")["fields"]);

            // A header of a single space is left out of DefaultTab's values, so three pages give
            // two choices.
            var tabs = new SilverTabContainer { Pages = new[] { new TabPageInformation { Header = "Main" }, new TabPageInformation { Header = " " }, new TabPageInformation { Header = "More" } } };
            Assert.Equal(new[] { "Main", "More" }, EditorData(tabs, "DefaultTab")["Values"]);

            Dictionary<string, object> flows = EditorData(new FlowRunSilverPart(), "FlowId");
            Assert.Equal(new[] { ElementType.DecisionFlow }, flows["ElementTypes"]);
            // Five values joined by pipes: empty RootFolderId, no RootFolder (null joins as
            // empty), ShowShared and ShowAll True, and no Filter key.
            Assert.Equal("||True|True|False", string.Join("|", flows["RootFolderId"], flows.ContainsKey("RootFolder") ? flows["RootFolder"] : null,
                flows["ShowShared"], flows["ShowAll"], flows.ContainsKey("Filter")));
            // The start flow button's provider gives an empty dictionary.
            Assert.Empty(EditorData(new SilverStartFlowButton(), "FlowID"));

            Assert.Equal(false, EditorData(new FormVisibilityRule(), "ApplyToControls")["showOnlyDataProviders"]);
            // The three ShowShadow choices come back in this order.
            Assert.Equal(new object[] { "Use portal settings", "Yes", "No" }, EditorData(new SilverPart(), "ShowShadow").Values);
        }
    }
}
