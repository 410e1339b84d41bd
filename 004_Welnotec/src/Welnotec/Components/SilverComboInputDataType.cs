/*
 * Chooses where a combo box's input comes from: a form control, a form input it exposes, or typed
 * text.
 */
using System.ComponentModel;
using TorveNor;
using TorveNor.Design.Flow;
using TorveNor.Design.Flow.CoreSteps.SubFlow;
using TorveNor.Design.Properties;
using TorveNor.Design.ViewModel;
using TorveNor.Design.ViewModel.Validation;
using TorveNor.ServiceLayer.Actions.Persistable;
using TorveNor.Utilities.Data;
using TorveNor.Utilities.Reflection;


namespace Welnotec.Components
{
	public enum SilverComboInputDataType
	{
		/// <summary>
		/// FormControl is first, so an unset field holds it.
		/// </summary>
		[Description("From Form Control")]
		FormControl,
		[Description("Expose as Form Input")]
		FormInput,
		[Description("Typed Text")]
		TypedInText
	}
	
}
