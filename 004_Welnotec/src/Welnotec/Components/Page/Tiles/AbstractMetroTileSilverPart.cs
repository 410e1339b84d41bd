/*
 * Defines a tile part that names a flow to run and four switches for when it should refresh.
 * FlowId is chosen through a picker given the flow element type, is marked required, and notifies
 * only on real changes. The refresh switches are plain stored booleans.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using Welnotec.Editors.Attributes;

namespace Welnotec.Components.Page.Tiles
{
    /// <summary>
    /// Marked Writable, which the SilverPart class itself is not.
    /// </summary>
    [Writable]
    public class AbstractMetroTileSilverPart : SilverPart
    {
        // flow id to execute
        private string flowId;
        [ElementRegistrationPickerEditor(TorveNor.ServiceLayer.Services.ConfigurationStorage.ElementType.Flow)]
        [PropertyClassification(0, "Flow", "Flow To Execute")]
        [WritableValue]
        [RequiredProperty("Text can not be null")]
        public string FlowId
        {
            get { return this.flowId; }
            set
            {
                // Equal ids return early, so setting the same flow twice raises no event.
                if (this.flowId == value)
                    return;
                this.flowId = value;
                OnPropertyChanged("FlowId");
            }
        }

        /// <summary>
        /// The refresh switches start false and their setters raise no notification, so listeners
        /// are not told when they change; their PropertyClassification numbers run from 1 to 4 in
        /// the Refresh Settings group.
        /// </summary>
        bool refreshOnTreeChange = false;
        [WritableValue]
        [PropertyClassification(4, "Refresh on Tree Change", "Refresh Settings")]
        public bool RefreshOnTreeChange
        {
            get { return refreshOnTreeChange; }
            set { refreshOnTreeChange = value; }
        }

        bool refreshOnCurrentFolderChange = false;
        [PropertyClassification(3, "Refresh on Current Folder Change", "Refresh Settings")]
        [WritableValue]
        public bool RefreshOnCurrentFolderChange
        {
            get { return refreshOnCurrentFolderChange; }
            set { refreshOnCurrentFolderChange = value; }
        }

        bool refreshOnAnyFolderChange = false;
        [WritableValue]
        [PropertyClassification(1, "Refresh on Any Folder Change", "Refresh Settings")]
        public bool RefreshOnAnyFolderChange
        {
            get { return refreshOnAnyFolderChange; }
            set { refreshOnAnyFolderChange = value; }
        }

        bool refreshOnContainedEntityChange = false;
        [PropertyClassification(2, "Refresh on Contained Entity Change", "Refresh Settings")]
        [WritableValue]
        public bool RefreshOnContainedEntityChange
        {
            get { return refreshOnContainedEntityChange; }
            set { refreshOnContainedEntityChange = value; }
        }


    }
}
