/*
 * Attribute for a property that can be applied once per property and is inherited. It can be built
 * from a system folder, a root folder id, or no argument.
 */
using System;
using TorveNor.ServiceLayer.Services.ConfigurationStorage;

namespace Welnotec.Components.Page.Charts
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class ChartSourcePickerEditorAttribute : Attribute
	{
		public ChartSourcePickerEditorAttribute(TorveNor.ServiceLayer.Services.Folder.SystemFolder rootFolder)
		{
		}
		public ChartSourcePickerEditorAttribute(string rootFolderId)
		{
		}
		public ChartSourcePickerEditorAttribute()
		{
		}
	}
}
