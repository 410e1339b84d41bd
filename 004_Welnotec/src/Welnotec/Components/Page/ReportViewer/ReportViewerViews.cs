using System;
using System.ComponentModel;

namespace Welnotec.Components.Page.ReportViewer
{
    /// <summary>
    /// These are bit flags and may be combined. Values are powers of two; 1 is not used.
    /// </summary>
    [Flags]
    public enum Views
    {
        [Browsable(false)]
        None = 0,
        Data = 2,
        Matrix = 4,
        Charts = 8,
        Tiles = 16,
        Blurb = 32,
        Text = 64,
        /// <summary>
        /// Cells (256) is listed before Calendar (128); order does not affect flag values.
        /// </summary>
        Cells = 256,
        Calendar = 128
    }

    /// <summary>
    /// The values match Views.Data, Views.Blurb and Views.Text (2, 32, 64), so they can be cast to
    /// and from Views.
    /// </summary>
    public enum DataDrillView
    {
        Grid = 2,
        Blurb = 32,
        Text = 64,
        // The names the web portal's drill-down uses: a blurb, a text list, a grid of the cell.
        DataDrillText = Blurb,
        TextCollection = Text,
        ReportCell = Grid
    }

    /// <summary>
    /// Button is 0 and is the default.
    /// </summary>
    public enum OptionShowMode
    {
        Button,
        Menu,
        None
    }
}
