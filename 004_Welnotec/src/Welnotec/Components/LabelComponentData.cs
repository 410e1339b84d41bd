using TorveNor;
using TorveNor.Design.Flow.CoreSteps.SubFlow;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Properties.ViewModel;
using TorveNor.Design.Properties.ViewModel.Validation;
using TorveNor.Design.Properties.ViewModel.Validation.Impl;
using TorveNor.Design.ViewModel;
using TorveNor.ServiceLayer.Actions.Persistable;
using TorveNor.Utilities.Data;
using TorveNor.Utilities.Reflection;
namespace Welnotec.Components
{
	/// <summary>
	/// Left is 1, Right 2 and Center 3; 0 is Default, an alignment not chosen.
	/// </summary>
	public enum LabelAlignment
	{
		Default = 0,
		Left = 1,
		Right = 2,
		Center = 3
	}

	/// <summary>
	/// Numbered from 1 like LabelAlignment, so a default field holds 0, Default.
	/// </summary>
	public enum LabelVerticalAlignment
	{
		Default = 0,
		Top = 1,
		Middle = 2,
		Bottom = 3
	}

}
