/*
 * Marks FlowId for the element registration picker, through the base class's parameterless
 * constructor.
 */
using Welnotec.Editors.Attributes;

using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;

namespace Decisions.Silverlight.UI.Forms
{
    public class FormDataFlowPickerEditorAttribute : ElementRegistrationPickerEditor
    {
        public FormDataFlowPickerEditorAttribute()
        {
        }
    }

}
