using Decisions.Silverlight.Misc;
using Decisions.Silverlight.UI.Forms;
using TorveNor;
using TorveNor.Data.Messages;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;

namespace Welnotec.Components.Page
{
    /// <summary>
    /// A button that allows the user to run a flow.
    /// </summary>
    public class RunFlow : Components.ConfigurableButton
	{
		/// <summary>
		/// The flow id that will be triggered.
		/// </summary>
		[RequiredProperty("Flow Id can not be null")]
		[PropertyClassification( 0, "Flow", new string[] { "Flow Settings" } )]
        [Welnotec.Editors.Attributes.ElementRegistrationPickerEditor( ElementType.Flow )]
		[WritableValue]
		public string FlowId
		{
			get
			{
				return this.flowId;
			}
			set
			{
				// Raises the change notification even when the value is unchanged.
				this.flowId = value;
				this.OnPropertyChanged( "FlowId" );
			}
		}
		private string flowId;
	}
}
