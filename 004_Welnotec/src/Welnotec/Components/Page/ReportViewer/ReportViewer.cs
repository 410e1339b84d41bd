/*
 * Declares flag values for report pick sources and the view switch styles.
 */
using System;
using TorveNor;
using TorveNor.Design.Properties.Attributes;
using System.ComponentModel;


namespace Welnotec.Components.Page.ReportViewer
{
    [Flags]
    public enum PickReportSource { 
        [Browsable(false)]
        None = 0,
        /// <summary>
        /// Each member is a separate bit, so sources combine with OR; bit 1 is left unused.
        /// </summary>
        [Description("Current")]
        CurrentFolder = 2,
        [Browsable(false)]
        DefaultFolder = 4,
        [Description("Root")]
        RootFolder = 8
    }

    public enum ViewSwitchMode
    {
        Button,
        Menu,        
        Tabs
    }
}
