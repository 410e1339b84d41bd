/*
 * Holds an action, a controller, a title and route parameters, and turns those parameters into a
 * URL-decoded route dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Decisions.Web.Mvc.Host.Controllers
{
	public class ActionDetailsModel
	{
		public string ActionName { get; set; }
		public string ControllerName { get; set; }
		public string Title { get; set; }
		public Dictionary<string, object> ParamsPair { get; set; }

		public Dictionary<string, object> GetRouteDict()
		{
			// Keeps only the first string of each value, so key "a%20b" with value ["x%2Fy","z"]
			// maps to "a b" and "x/y".
			return ParamsPair.ToDictionary(o => HttpUtility.UrlDecode(o.Key), o => (object)HttpUtility.UrlDecode((o.Value as string[] ?? new string[0])[0]));
		}
	}
}
