/*
 * Defines a part whose only setting is the id of a flow to run, plus the picker attribute used to
 * choose that flow. The attribute narrows the general element-registration picker to DecisionFlow
 * elements and gives no root folder or folder id. As a result, its editor data carries a null root
 * folder id.
 */
using Decisions.Silverlight.UI.Controls;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using Welnotec.Editors.Pickers;

namespace Welnotec.Designers.Flows.Executioner
{
    [TorveNor.Design.ConfigurationStorage.Attributes.Writable]
    public sealed class FlowRunSilverPart : SilverPart
    {
        string flowId;

        /// <summary>
        /// The picker attribute declared below supplies the editor for this property.
        /// </summary>
        [FlowRunSilverPartFlowPicker()]
        [WritableValue()]
        [PropertyClassification(10, "Flow ID", new string[] { "Flow Info" })]
        public string FlowId
        {
            get
            {
                return flowId;
            }
            set
            {
                this.ChangeProperty(ref flowId, value, nameof(FlowId));
            }
        }
    }


    /// <summary>
    /// Calls the params-only base constructor, so ShowSharedFolder and ShowAllFolders both come out
    /// true.
    /// </summary>
    public sealed class FlowRunSilverPartFlowPickerAttribute : ElementRegistrationPickerEditorAttribute
    {
        public FlowRunSilverPartFlowPickerAttribute()
            : base(ElementType.DecisionFlow)
        { }
    }
}
