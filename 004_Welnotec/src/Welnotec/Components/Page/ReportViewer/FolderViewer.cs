/*
 * Overrides the default report setting of a report viewer part so the designer edits it with a
 * folder report picker, storing the value in the inherited defaultReportId field.
 */
using System;
using TorveNor.Design.Properties;
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Welnotec.Components.Page.ReportViewer
{
    public class FolderViewer : ReportViewerPart
    {

        [WritableValue]
        [PropertyClassification(12, "Default Report", new string[1] { "Behavior" })]
        [PropertyEditor("Welnotec.Components.Page.ReportViewer.FolderReportPicker, welnotec.components.page, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null")]
        public override string DefaultReportID
        {
            get
            {
                return defaultReportId;
            }
            set
            {
                // The notice is raised only when the id actually changes.
                if (defaultReportId != value)
                {
                    defaultReportId = value;
                    OnPropertyChanged("DefaultReportID"); 
                }
            }
        }

    }
}
