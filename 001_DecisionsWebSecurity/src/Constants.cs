using System;
using System.Web.Configuration;

namespace Decisions.Web.Security {
	/// <summary>
	/// Shared setting names and query parameter names used by the web front end.
	/// </summary>
	public static class Constants
	{
		//Url's
		public const string SERVICE_FETCHER_URL_KEY = "serviceFetcherUrl";

		// Query Params for starting url
		public const string SESSION_ID_PARAM = "SessionID";
		public const string INSTANCE_NAME_PARAM = "InstanceName";

		//profiler settings
		public const string ENABLE_PROFILER = "EnableClientsProfiler";
		/// <summary>
		/// Profiler sampling interval, given in seconds.
		/// </summary>
		public const string PROFILER_INTERVAL = "ProfilerIntervalInSeconds";

		//Server Management Console Instance Name
		public const string CONTROL_INSTANCE_NAME = "Decisions.CONTROLINSTANCE";
	}
}
