/*
 * Tests that build designer elements, either deserialized from shared definitions or constructed
 * inline, call Export with a PrintExportContext and check the resulting print tree. Each test
 * asserts the export node types, their layout sizes and positions, and the values copied from the
 * context or the element. Several assertions join fields with "|" so that one string comparison
 * checks a whole node at once.
 */
using System.Collections.Generic;
using System.Linq;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.Page;
using TorveNor.Design.Page.Layouts;
using TorveNor.ServiceLayer.Services.ContextData;
using Welnotec.Components;
using Welnotec.Components.Page.ReportViewer;
using Welnotec.Designers.Forms.Containers;
using Welnotec.Designers.Forms.Containers.Internals;
using Xunit;

namespace Welnotec.Tests
{
    public class ExportTests
    {
        [Fact]
        public void PageExportsItsElementTree()
        {
            // The page is serialized and loaded back, so Export runs on a deserialized instance
            // rather than the one the definition built.
            var page = Definitions.Load<SilverGrid>(ObjectGraphSerializer.Serialize(Definitions.Page()));
            // The runtime data key must equal this component's id. Otherwise the "ReportContextId"
            // pair is not the one the matrix view picks up as ctx-9.
            string reportId = ((Decisions.Silverlight.UI.Forms.SilverFormComponentBase)page.Children[0].Child).ComponentId.ToString();
            var context = new PrintExportContext
            {
                FolderId = "f-1",
                RuntimeData = new Dictionary<string, DataPair[]> { { reportId, new[] { new DataPair { Name = "ReportContextId", OutputValue = "ctx-9" } } } }
            };

            var grid = Assert.IsType<ExportLayoutGrid>(page.Export(context));
            // Each column is rendered as "Type Value" so that both the sizing mode and the amount
            // are compared.
            Assert.Equal(new[] { "Percentage 25", "Percentage 75" }, grid.Columns.Select(c => c.RequestedWidth.Type + " " + c.RequestedWidth.Value));
            Assert.Equal(new[] { "Fixed 120", "Percentage 100" }, grid.Rows.Select(r => r.RequestedHeight.Type + " " + r.RequestedHeight.Value));

            // Single also asserts that the top row has exactly one cell, which spans both columns.
            ExportLayoutGridCell top = grid.Rows[0].Cells.Single();
            var matrix = Assert.IsType<ExportMatrixView>(top.Content);
            // FolderId comes from the context and ReportContextId from the runtime data pair,
            // while ReportId comes from the page definition.
            Assert.Equal("2|f-1|r-1|ctx-9", top.ColumnSpan + "|" + matrix.FolderId + "|" + matrix.ReportId + "|" + matrix.ReportContextId);

            // The chart sits in the left cell of the second row and is exported at 300 by 200
            // pixels.
            var chart = Assert.IsType<ExportChart>(grid.Rows[1].Cells[0].Content);
            Assert.Equal("r-7|f-1|Pixels 300x200", chart.ReportId + "|" + chart.FolderId + "|" + chart.Width.Type + " " + chart.Width.Value + "x" + chart.Height.Value);
            // The tab container has no print form, so the stack prints the rich text and the legend.
            var stack = Assert.IsType<ExportLayoutStackVertical>(grid.Rows[1].Cells[1].Content);
            Assert.Equal("<b>Read me</b>", Assert.IsType<ExportHtmlText>(stack.Children[0]).HtmlText);
            Assert.Equal("5b0e9a43-3c1f-4d59-9a3e-1f0c2d7b8e61", Assert.IsType<ExportChartLegend>(stack.Children[1]).ChartPartId);
            // The count check ensures that nothing beyond the text and the legend was printed.
            Assert.Equal(2, stack.Children.Length);
        }

        [Fact]
        public void ReportViewerPrintsTheChartItsTabToPrintNames()
        {
            // The expected title "By status" matches the last "|" segment of TabToPrint.
            var viewer = new ReportViewerPart { DefaultReportID = "r-1", TabToPrint = "Chart: By status|CHART|By status" };
            var chart = Assert.IsType<ExportChart>(viewer.Export(new PrintExportContext { FolderId = "f-1" }));
            Assert.Equal("r-1|By status", chart.ReportId + "|" + chart.Chart.Title);
        }

        [Fact]
        public void FormExportsScrollBoxAndWizardPanelChildren()
        {
            var form = Definitions.Load<SilverCanvas>(ObjectGraphSerializer.Serialize(Definitions.Form()));
            // An empty context is enough here, because no assertion reads the folder or runtime
            // data.
            var canvas = Assert.IsType<ExportLayoutCanvas>(form.Export(new PrintExportContext()));
            // Of the form's children only the button stack, the scroll box and the wizard panel print.
            Assert.Equal(new[] { "400,420", "300,10", "300,100" }, canvas.Children.Select(c => c.Left + "," + c.Top));
            // The second canvas child is the scroll box, which exports its text.
            Assert.Equal("Terms apply", Assert.IsType<ExportText>(canvas.Children[1].Content).Text);
            // The Next button has no print form; the text block prints where it stands.
            ExportLayoutCanvasChild intro = Assert.IsType<ExportLayoutCanvas>(canvas.Children[2].Content).Children.Single();
            // The position 20,30 is relative to the wizard panel's own canvas and is not
            // translated into form coordinates.
            Assert.Equal("Welcome 20,30", ((ExportText)intro.Content).Text + " " + intro.Left + "," + intro.Top);
        }

        [Fact]
        public void GridPrintsAChildBelowItsDeclaredRows()
        {
            // Rows were removed after "Below" was placed in the second row.
            var grid = new SilverGrid
            {
                Columns = new[] { new SilverGridColumn { LayoutType = LayoutElementType.Grow, RequestedSize = 1 }, new SilverGridColumn { LayoutType = LayoutElementType.Grow, RequestedSize = 1 } },
                Rows = new[] { new SilverGridRow { LayoutType = LayoutElementType.Grow, RequestedSize = 1 } },
            };
            grid.Children.Add(new SilverGridChildInfo(new SilverTextBlock { Text = "Top" }, 0, 1, 0, 1));
            // The grid declares one row, yet this child is placed in a second row and second
            // column.
            grid.Children.Add(new SilverGridChildInfo(new SilverTextBlock { Text = "Below" }, 1, 1, 1, 1));

            var printed = Assert.IsType<ExportLayoutGrid>(grid.Export(new PrintExportContext()));
            // Every cell must hold ExportText content, since the cast and the Text read would fail
            // on null. A cell with no child therefore shows up as an empty segment.
            Assert.Equal(new[] { "Top|", "|Below" }, printed.Rows.Select(r => string.Join("|", r.Cells.Select(c => ((ExportText)c.Content).Text))));
        }
    }
}
