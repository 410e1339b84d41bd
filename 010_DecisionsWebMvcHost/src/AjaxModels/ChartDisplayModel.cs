using TorveNor.Design.Report;
using TorveNor.Design.Report.SubcalcFields;
using Decisions.Silverlight.UI.Controls;
using System;

namespace Decisions.Web.Mvc.Host.AjaxModels
{
    /// <summary>
    /// Settings for one chart display, passed between view and controller. The auto-properties are
    /// stored as given with no checks, so sizes, intervals and series choices must be kept sensible
    /// by whoever fills the model.
    /// </summary>
    public class ChartDisplayModel
    {

        /// <summary>
        /// Gets or Sets the Id of the folder 
        /// </summary>
        public string FolderId { get; set; }

        /// <summary>
        /// Gets or Sets the InstanceId.
        /// </summary>
        public string InstanceId { get; set; }

        /// <summary>
        /// Gets or Sets the ComponentId.
        /// </summary>
        public string ComponentId { get; set; }

        /// <summary>
        /// this property holds a list of the element that composed the Chart Display instence
        /// </summary>
        public ChartInfo ChartInformation { get; set; }

        /// <summary>
        /// this proprty will store the id of the report that is being displayed at this moment 
        /// </summary>
        public string ReportId { get; set; }

        /// <summary>
        /// this property will hold the context id
        /// </summary>
        public string ReportContextId { get; set; }

        /// <summary>
        /// The designer-requested size and the plain requested size are two separate pairs; each
        /// value defaults to zero until set.
        /// </summary>
        public double DesignerRequestedHeight
        {
            get;
            set;

        }
        public double DesignerRequestedWidth
        {
            get;
            set;
        }


        /// <summary>
        /// this property will store the series that the user have chosen as active
        /// </summary>
        public SubCalcFieldDefinition[] Series { get; set; }

        public double RequestedHeight { get; set; }
        public double RequestedWidth { get; set; }

        /// <summary>
        /// this property will hold the list of the available series 
        /// </summary>
        public SubCalcFieldDefinition[] AvailableSeries { get; set; }
        public bool IsTransparent { get; set; }
        public bool HasDarkTheme { get; set; }
        public bool ShowShadow { get; set; }
        public bool IsBorderVisible { get { return true; } set { value = false; } }
        public bool IsCollapsed { get; set; }
        public bool AutoRefresh { get; set; }
        /// <summary>
        /// Defaults to TimeSpan.Zero; nothing here ties it to AutoRefresh being true or requires a
        /// positive interval.
        /// </summary>
        public TimeSpan AutoRefreshInterval { get; set; }
        public bool RefreshOnCurrentFolderChange { get; set; }
        public bool RefreshOnAnyFolderChange { get; set; }
        public bool RefreshOnContainedEntityChange { get; set; }
        public SilverPartType SilverPartType { get; set; }
        public bool IsSilverPartClosable { get; set; }
        public bool IsSilverPartCollapsable { get; set; }
        public string BusyIndicatorText { get; set; }
        public bool ShowBusyIndicator { get; set; }
        public string DataDrillMode { get; set; }
    }
}
