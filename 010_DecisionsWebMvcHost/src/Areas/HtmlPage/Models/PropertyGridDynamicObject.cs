/*
 * Plain holder pairing an arbitrary data object with two strings, an output data name and a
 * dynamic editing context id. It runs no logic, so callers must fill every property themselves.
 */
using TorveNor;
using TorveNor.Design.ConfigurationStorage.Attributes;
using TorveNor.Design.Properties;
using TorveNor.ServiceLayer.Services.Context;
using TorveNor.ServiceLayer.Services.Context.PropertyGrid;
using TorveNor.ServiceLayer.Utilities;

namespace Decisions.Web.Mvc.Host.Areas.HtmlPage.Models
{
	public class PropertyGridDynamicObject
	{
		private object _DataObject;
		private string _OutputDataName;
		private string _DynamicEditingContextId;

		public object DataObject { get => _DataObject; set => _DataObject = value; }
		public string OutputDataName { get => _OutputDataName; set => _OutputDataName = value; }
		public string DynamicEditingContextId { get => _DynamicEditingContextId; set => _DynamicEditingContextId = value; }
	}
}
