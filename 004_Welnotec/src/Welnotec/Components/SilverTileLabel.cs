/*
 * A text block configured with a flow ID and a list of input data entries for that flow. The flow
 * picker offers only Flow elements.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Form.Attributes;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using Welnotec.Editors.Pickers;

namespace Welnotec.Components
{
    public class SilverTileLabel : SilverTextBlock
    {
        private string flowId;
        private SilverLabelInputData[] flowInputData = null;

        [ElementRegistrationPickerEditor(new ElementType[] { ElementType.Flow })]
        [PropertyClassification(1, "Flow ID", new string[] { "Input Data" })]
        [WritableValue]
        public string FlowId
        {
            get { return this.flowId; }
            set
            {
                this.flowId = value;
                OnPropertyChanged("FlowId");
            }
        }

        [WritableValueAttribute]
        [PropertyClassification(2, "Flow Input Data", new string[] { "Input Data" })]
        [ArrayTypeEditor(true, true, false, true)]
        public SilverLabelInputData[] FlowInputData
        {
            // Callers never get null: while unset, each read returns a new empty array. A null
            // assignment is still stored as null.
            get { return this.flowInputData == null ? new SilverLabelInputData[0] : this.flowInputData; }
            set { this.flowInputData = value; this.OnPropertyChanged("FlowInputData"); }
        }
    }
}
