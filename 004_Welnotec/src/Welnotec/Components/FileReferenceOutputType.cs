using TorveNor;
using TorveNor.Design.Flow.CoreSteps.SubFlow;
using TorveNor.Design.Properties;
using TorveNor.Design.ViewModel;
using TorveNor.Design.ViewModel.Validation;
using TorveNor.ServiceLayer.Actions.Persistable;
using TorveNor.Utilities.Data;
using TorveNor.Utilities.Reflection;
namespace Welnotec.Components
{
	/// <summary>
	/// No member has the value 0, so a default-initialized field holds a value that matches none of
	/// these names.
	/// </summary>
	public enum FileReferenceOutputType
	{
		/// <summary>
		/// Describes a user selectable list of files (system files or any file type). 
		/// </summary>
		/// <remarks>Currently only supported in file picker components</remarks>

		Selectable = 1,
		Internal = 2,
		Url = 3
	}
}
