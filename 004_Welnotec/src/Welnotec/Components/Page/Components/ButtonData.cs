/*
 * Declares how a button is drawn, as a link, plain button, image or primary or secondary action
 * button, and, in a second namespace, how an action button's type may be overridden.
 */
using System;
using System.ComponentModel;
using TorveNor;
using TorveNor.Design.ConfigurationStorage;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Flow;
using TorveNor.Design.Flow.Mapping;
using TorveNor.Design.Properties;
using TorveNor.Design.ViewModel;
using TorveNor.Design.ViewModel.Validation;
using TorveNor.ServiceLayer.Actions.Persistable;
using TorveNor.Utilities.Data;
using TorveNor.Utilities.Reflection;

namespace Welnotec.Components.Page.Components

{
	public enum ButtonType
	{
		[Description("Link")]
		Link,
		[Description("Button")]
		Button,
		[Description("Image Button")]
		Image,
		[Description("Action Button : Primary")]
        PrimaryActionButton,
        [Description("Action Button : Secondary")]
        SecondaryActionButton		
	}
}

namespace Welnotec.Components.Page
{
	public enum ActionButtonOverrideType
	{
		/// <summary>
		/// Holds 0, so a field left unset reads as KeepOriginal.
		/// </summary>
		KeepOriginal = 0,
		Primary = 1,
		Secondary = 2,
		InheritFromAction = 3
	}
}
