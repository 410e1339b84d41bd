/*
 * Holds the settings a page action button needs to start a flow: a flow id picked from flow
 * registrations, a flag tied to whether that id may be changed, and a display-only name and path.
 * FlowId and CanChangeFlow raise change notification only on an actual change. HasFlowId feeds the
 * visibility attributes on the name and path.
 */
using TorveNor;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;

namespace Welnotec.Components.Page.ActionButtons
{
	/// <summary>
	/// An action button that has all the parameters to trigger a flow.
	/// </summary>
	public sealed class RunFlowButton : ActionButtonBase
	{
		bool canChangeFlow = false;

		string flowId;
		/// <summary>
		/// The attributes key this property's visibility to CanChangeFlow and supply a picker
		/// limited to flow elements.
		/// </summary>
		[TorveNor.Design.ConfigurationStorage.Attributes.WritableValue()]
		[TorveNor.Design.Properties.PropertyHiddenByValue("CanChangeFlow", true, false)]
		[TorveNor.Design.Properties.PropertyClassification(10, "Flow", new string[] { "Link Information" })]
		[Welnotec.Editors.Attributes.ElementRegistrationPickerEditor( TorveNor.ServiceLayer.Services.ConfigurationStorage.ElementType.Flow )]
		public string FlowId
		{
			get
			{
				return this.flowId;
			}
			set
			{
				if ( this.flowId == value ) return;
				this.flowId = value;
				this.OnPropertyChanged( "FlowId" );
			}
		}

		[TorveNor.Design.ConfigurationStorage.Attributes.WritableValue()]
		[PropertyHidden]
		public bool CanChangeFlow
		{
			get
			{
				return this.canChangeFlow;
			}
			set
			{
				if ( this.canChangeFlow == value ) return;
				this.canChangeFlow = value;
				this.OnPropertyChanged( "CanChangeFlow" );
			}
		}

		string flowName;
		/// <summary>
		/// Visibility is keyed to both HasFlowId and CanChangeFlow, and the readonly editor keeps
		/// the name display-only.
		/// </summary>
		[PropertyHiddenByValue( "HasFlowId", true, false )]
		[ReadonlyEditor]
		[PropertyHiddenByValue( "CanChangeFlow", true, true )]
		[PropertyClassification(10, "Flow Name", new string[] { "Link Information" })]
		public string FlowName
		{
			get { return this.flowName; }
			// Unlike FlowId, this setter raises no change notification.
			set { this.flowName = value; }
		}

		string flowPath;
		[PropertyHiddenByValue( "CanChangeFlow", true, true )]
		[ReadonlyEditor]
		[PropertyClassification(10, "Flow Path", new string[] { "Link Information" })]
		[PropertyHiddenByValue( "HasFlowId", true, false )]
		public string FlowPath
		{
			get { return this.flowPath; }
			set { this.flowPath = value; }
		}

		[PropertyHidden]
		public bool HasFlowId
		{
			get
			{
				// Whitespace counts as no id: null, "" and "  " all give false.
				return !string.IsNullOrWhiteSpace( this.flowId );
			}
		}
	}
}
