/*
 * Builds two designer trees for other tests and loads stored bytes back into objects. Page roots a
 * SilverGrid that holds a report part, a container wrapping a chart, and a vertical stack with
 * rich text, a legend and a two-page tab container. Form roots a SilverCanvas with inputs, a
 * button stack, a split panel, a wizard grid, a scroll box and a wizard panel. Load fills a new
 * instance from serialized bytes, and Json turns single-quoted JSON text into UTF-8 bytes for
 * Load. Test parallelization is disabled for this assembly too.
 */
using System;
using System.Text;
using Decisions.Silverlight.UI.Forms;
using TorveNor.Design.ConfigurationStorage;
using Welnotec.Components;
using Welnotec.Components.Page;
using Welnotec.Components.Page.Charts;
using Welnotec.Components.Page.ReportViewer;
using Welnotec.Designers.Forms.Containers;
using Welnotec.Designers.Forms.Containers.Internals;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Welnotec.Tests
{
    /// <summary>A page and a form built as the designer would, and the helpers to store and load them.</summary>
    public static class Definitions
    {
        public static SilverGrid Page()
        {
            // ReportViews combines two flags, so both data and charts views are set.
            var report = new ReportViewerPart { ComponentName = "Orders", Title = "Open orders", DefaultReportID = "r-1", TabToPrint = "[Matrix]", ReportViews = Views.Data | Views.Charts, RequestedWidth = 400, RequestedHeight = 300 };
            var chart = new ChartPart { ComponentName = "Totals", ReportId = "r-7", RequestedWidth = 300, RequestedHeight = 200 };
            var holder = new SilverPartContainer { ComponentName = "Holder" };
            // Child is set through reflection; if the property is renamed, GetProperty returns
            // null and this line throws at run time.
            typeof(SilverPartContainer).GetProperty("Child").SetValue(holder, new SilverPartContainerChildInfo(chart));
            var notes = new RichTextPart { ComponentName = "Notes", RichText = "<b>Read me</b>" };
            // A fixed Guid keeps the legend's chart id, and so any stored output, the same on
            // every run.
            var legend = new ChartLegendPart { ComponentName = "Legend", ChartID = new Guid("5b0e9a43-3c1f-4d59-9a3e-1f0c2d7b8e61") };
            var stack = new SilverVerticalStack { ComponentName = "Side", InnerMargin = 4 };
            stack.Children.Add(new SilverStackChildInfo(notes));
            stack.Children.Add(new SilverStackChildInfo(legend));
            // DefaultTab names the header of the second page, not its index.
            var tabs = new SilverTabContainer { ComponentName = "Tabs", Pages = new[] { new TabPageInformation { Header = "Main" }, new TabPageInformation { Header = "More" } }, DefaultTab = "More" };
            // The number after the control is the page index: Hello goes on Main (0) and Later on
            // More (1).
            tabs.Children.Add(new SilverTabChildInfo(new SilverTextBlock { ComponentName = "Hello", Text = "Hello" }, 0));
            tabs.Children.Add(new SilverTabChildInfo(new RichTextPart { ComponentName = "Later", RichText = "later" }, 1));
            stack.Children.Add(new SilverStackChildInfo(tabs));

            // Column sizes 1 and 3 under Grow share width in a 1:3 ratio; the first row is fixed
            // at 120 and the second grows.
            var grid = new SilverGrid
            {
                ComponentName = "PageRoot",
                Columns = new[] { new SilverGridColumn { LayoutType = LayoutElementType.Grow, RequestedSize = 1 }, new SilverGridColumn { LayoutType = LayoutElementType.Grow, RequestedSize = 3 } },
                Rows = new[] { new SilverGridRow { LayoutType = LayoutElementType.Fixed, RequestedSize = 120 }, new SilverGridRow { LayoutType = LayoutElementType.Grow, RequestedSize = 1 } },
            };
            grid.Children.Add(new SilverGridChildInfo(report, 0, 2, 0, 1));
            grid.Children.Add(new SilverGridChildInfo(holder, 0, 1, 1, 1));
            grid.Children.Add(new SilverGridChildInfo(stack, 1, 1, 1, 1));
            return grid;
        }

        public static SilverCanvas Form()
        {
            var name = new SilverTextBox { ComponentName = "Name", DataName = "CustomerName", StaticInput = true, Text = "Customer" };
            var country = new SilverCombo { ComponentName = "Country", StaticListItems = true, Items = new[] { "NL", "DE", "FR" }, SelectedItemDataName = "Country" };
            var vip = new SilverCheckBox { ComponentName = "Vip", DataName = "IsVip", Text = "VIP customer" };
            // With SyncTextAndPath off, the caption Save differs from the outcome Done; the cancel
            // button sets only its outcome and keeps every other default.
            var ok = new SilverButton { SyncTextAndPath = false, OutcomePathName = "Done", Text = "Save" };
            var cancel = new SilverButton { OutcomePathName = "Cancel" };
            var buttons = new SilverHorizontalStack { ComponentName = "Buttons" };
            buttons.Children.Add(new SilverStackChildInfo(ok));
            buttons.Children.Add(new SilverStackChildInfo(cancel));
            // The split starts at 30 percent, and its two children are placed by the side numbers
            // 1 and 2.
            var split = new SilverSplitPanelHorizontal { ComponentName = "Split", InitialPercent = 30 };
            split.Children.Add(new SilverSplitPanelChildInfo(1, new SilverLabel { ComponentName = "Hint" }));
            split.Children.Add(new SilverSplitPanelChildInfo(2, new SilverDatePicker { ComponentName = "When", DataName = "When" }));
            var wizard = new SilverWizardPropertyGrid { ComponentName = "Steps", WizardNextButtonName = "Onward", WizardPreviousButtonName = "Back" };
            var scroll = new SilverScrollBox { ComponentName = "Scroll" };
            scroll.Children.Add(new SilverScrollBoxChildInfo(new SilverTextBlock { ComponentName = "Terms", Text = "Terms apply" }));
            var panel = new SilverWizardPanel { ComponentName = "Panel", RequestedWidth = 300, RequestedHeight = 200 };
            panel.Children.Add(new SilverWizardChildInfo(new SilverTextBlock { ComponentName = "Intro", Text = "Welcome" }, 20, 30));
            panel.Children.Add(new SilverWizardChildInfo(new SilverWizardNextButton { OutcomePathName = "Next", NextCaption = "Next" }, 200, 150));

            // Each child is placed by two numbers on a 640 by 480 canvas.
            var canvas = new SilverCanvas { ComponentName = "FormRoot", RequestedWidth = 640, RequestedHeight = 480 };
            canvas.Children.Add(new SilverCanvasChildInfo(name, 10, 10));
            canvas.Children.Add(new SilverCanvasChildInfo(country, 10, 50));
            canvas.Children.Add(new SilverCanvasChildInfo(vip, 10, 90));
            canvas.Children.Add(new SilverCanvasChildInfo(split, 10, 130));
            canvas.Children.Add(new SilverCanvasChildInfo(wizard, 10, 300));
            canvas.Children.Add(new SilverCanvasChildInfo(buttons, 400, 420));
            canvas.Children.Add(new SilverCanvasChildInfo(scroll, 300, 10));
            canvas.Children.Add(new SilverCanvasChildInfo(panel, 300, 100));
            return canvas;
        }

        /// <summary>
        /// Deserialize fills the instance given to it, so T needs a parameterless constructor.
        /// </summary>
        public static T Load<T>(byte[] data) where T : new()
        {
            var target = new T();
            ObjectGraphSerializer.Deserialize(data, target);
            return target;
        }

        public static byte[] Json(string json)
        {
            // Every apostrophe becomes a double quote, so tests can write JSON in C# strings with
            // single quotes, but no value in such text can contain an apostrophe.
            return Encoding.UTF8.GetBytes(json.Replace('\'', '"'));
        }
    }
}
