/*
 * Configures an action button that runs a report chosen through a picker limited to adaptive
 * report elements. CanChangeReport is the value that the visibility of both the ReportId picker
 * and the read-only ReportName is tied to. ReportName is also tied to HasReportId. The ReportId
 * and CanChangeReport setters skip equal values and otherwise raise PropertyChanged.
 */
using Welnotec.Components.Page.ActionButtons;
using Welnotec.Editors.Attributes;

using TorveNor;
using TorveNor.Data.ORMapper;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;

namespace Welnotec.Components.Page.ActionButtons
{
    public sealed class RunReportButton : ActionButtonBase
    {
        private string reportId;

        [PropertyClassification(10, "Report", "Link Information")]
        [ElementRegistrationPickerEditor(ElementType.AdaptiveReport)]
        [WritableValue]
        [PropertyHiddenByValue("CanChangeReport", true)]
        public string ReportId
        {
            get
            {
                return reportId;
            }
            set
            {
                if (reportId == value)
                    return;

                reportId = value;

                
                OnPropertyChanged("ReportId");
            }
        }

        /// <summary>
        /// Defaults to false until a value is assigned.
        /// </summary>
        private bool canChangeReport = false;
        [WritableValue]
        [PropertyHidden]
        public bool CanChangeReport
        {
            get
            {
                return canChangeReport;
            }
            set
            {
                if (canChangeReport == value)
                    return;

                canChangeReport = value;

                
                OnPropertyChanged("CanChangeReport");
            }
        }

        /// <summary>
        /// ReportName has no WritableValue attribute, unlike ReportId, and raises no change
        /// notification.
        /// </summary>
        [ReadonlyEditor()]
        [PropertyClassification(10, "Report Name", "Link Information")]
        [PropertyHiddenByValue("HasReportId", false)]
        [PropertyHiddenByValue("CanChangeReport", true, true)]
        public string ReportName { get; set; }

        [PropertyHidden]
        public bool HasReportId
        {
            get
            {
                // A null or whitespace reportId counts as no report.
                return !string.IsNullOrWhiteSpace(reportId);
            }
        }
    }
}
