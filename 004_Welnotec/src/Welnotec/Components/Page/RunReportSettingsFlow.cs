/*
 * Adds a required FlowId, chosen from a picker limited to flow elements and shown under Flow
 * Settings, to a configurable button. Its setter raises PropertyChanged on every assignment, even
 * when the value is unchanged.
 */
using Decisions.Silverlight.Mapping;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using Welnotec.Components.Page.Components;
using Welnotec.Editors.Attributes;
using TorveNor.Design.ConfigurationStorage.Attributes;

namespace Welnotec.Components.Page
{
    public class RunReportSettingsFlow : ConfigurableButton
    {
        string flowId;

        [ElementRegistrationPickerEditor(ElementType.Flow)]
        [PropertyClassification(0, "Flow", "Flow Settings")]
        [WritableValue]
        [RequiredProperty("Flow Id can not be null")]
        public string FlowId
        {
            get
            {
                return flowId;
            }
            set
            {
                flowId = value;
                OnPropertyChanged("FlowId");
            }
        }
    }
}
