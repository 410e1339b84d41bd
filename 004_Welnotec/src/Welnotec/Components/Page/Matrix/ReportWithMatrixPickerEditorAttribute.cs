/*
 * Attribute for a property that can be applied once per property and is inherited. Like the chart
 * picker attribute, it accepts a system folder, a root folder id, or nothing.
 */
using TorveNor.ServiceLayer.Services.ConfigurationStorage;
using System;
namespace Welnotec.Components.Page.Matrix
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class ReportWithMatrixPickerEditorAttribute : Attribute
	{
		public ReportWithMatrixPickerEditorAttribute(TorveNor.ServiceLayer.Services.Folder.SystemFolder rootFolder)
		{
		}
		public ReportWithMatrixPickerEditorAttribute(string rootFolderId)
		{
		}
		public ReportWithMatrixPickerEditorAttribute()
		{
		}
	}
}
