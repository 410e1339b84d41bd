/*
 * Declares the report viewer's mode settings, plus a compact tag output type. ReportViewMode takes
 * its values from Views bits, so each mode matches a Views combination.
 */
using System;
using TorveNor;
using TorveNor.Design.Properties.Attributes;
using System.ComponentModel;
using TorveNor.ServiceLayer.Utilities;
namespace Welnotec.Components.Page.ReportViewer
{
    public enum ReportViewMode
    {
        /// <summary>
        /// Example: DataAndMatrix is 2 | 4 = 6, the same number as Views.Data | Views.Matrix.
        /// </summary>
        Data = (int)Views.Data,

        Matrix = (int)Views.Matrix,

        Charts = (int)Views.Charts,

        [Description("Data and Matrix")]
        DataAndMatrix = (int)(Views.Data | Views.Matrix),

        [Description("Data and Charts")]
        DataAndCharts = (int)(Views.Data | Views.Charts),

        [Description("Matrix and Charts")]
        MatrixAndCharts = (int)(Views.Matrix | Views.Charts),

        /// <summary>
        /// All also includes the Blurb, Text and Calendar bits: 2 + 4 + 8 + 32 + 64 + 128 = 238.
        /// </summary>
        [Description("Data, Matrix and Charts")]
        All = (int)(Views.Data | Views.Matrix | Views.Charts | Views.Blurb | Views.Text | Views.Calendar)
    }
    public enum ShowSnapshotMode
    {
        No,
        AllowSelection,

        NewerThen
    }
    public enum OutputMode

    {
        Grid,
        Text,
        Blurb,
        [Browsable(false)]
        None
    }

    public enum ShowFiltersMode
    {
        [Description("Dialog")]
        Form,
        [Description("Inline Start Opened")]
        InlineStartOpen,

        [Description("Inline Start Closed")]
        InlineStartClosed
    }

    public enum SettingsSaveMode
    {
        [Description("For current folder")]
        CurrentFolder,

        [Description("For current view in any folder")]
        CurrentView,

        No,

        /// <summary>
        /// None aliases No, so both names give the same value, 2.
        /// </summary>
        [Browsable(false)]
        None = No
    }
}

namespace Welnotec.Components
{
    public enum CompactTagOutputType
    {
        String,
        TagsData
    }
}
