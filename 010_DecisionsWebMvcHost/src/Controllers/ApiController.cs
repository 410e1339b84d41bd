namespace Decisions.Web.Mvc.Host.Controllers
{
    using System;
    using System.IO;
    using System.Web.Mvc;

    /// <summary>
    /// A controller for proxying requests to the client api
    /// </summary>
    public class ApiController : Controller
    {
        /// <summary>
        /// A constant string containing the javascript mime type
        /// </summary>
        public const string JsMimeType = "text/javascript";

        /// <summary>
        /// A constant string containing the relative location of the js api serivce scripts
        /// </summary>
        public const string JsApiSerivceScriptRelativeFolder = "~/Scripts/Lib/Decisions";

        /// <summary>
        /// A lazy property that determines where the script folder is
        /// </summary>
        private readonly Lazy<string> _jsApiSerivceScriptFolder;

        /// <summary>
        /// Gets the js api serivce script folder
        /// </summary>
        public string JsApiSerivceScriptFolder
        {
            get
            {
                return this._jsApiSerivceScriptFolder.Value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ApiController()
        {
            // Deferred because Server is not available during construction; MapPath runs on first
            // access within a request.
            this._jsApiSerivceScriptFolder =
                new Lazy<string>(() => this.Server.MapPath(JsApiSerivceScriptRelativeFolder));
        }

        /// <summary>
        /// Gets the requrested script file for the js api service
        /// </summary>
        /// <param name="serviceName">the service name</param>
        /// <returns>an action result</returns>
        public ActionResult Script(string serviceName)
        {
            string filePath = Path.Combine(this.JsApiSerivceScriptFolder, $"{serviceName}.js");
            // Computed before the fallback so a path escaping the primary folder is rejected even
            // when that folder exists.
            bool isInScriptFolder = IsWithinFolder(this.JsApiSerivceScriptFolder, filePath);

            // If the package version of web isn't available, look for the nuget version.
            if (!Directory.Exists(this.JsApiSerivceScriptFolder))
            {
                // Only consulted when the primary folder is missing; a missing file inside an
                // existing primary folder never falls back.
                var serverPath = this.Server.MapPath("~/../scripts");

                if (Directory.Exists(serverPath))
                {
                    var serverFilePath = Path.Combine(serverPath, $"{serviceName}.js");

                    if (IsWithinFolder(serverPath, serverFilePath) && System.IO.File.Exists(serverFilePath))
                    {
                        filePath = serverFilePath;
                        // Both containment and existence are checked here, so the final check
                        // always passes for the fallback path.
                        isInScriptFolder = true;
                    }
                }
            }

            if (!isInScriptFolder || !System.IO.File.Exists(filePath))
            {
                return new HttpNotFoundResult();
            }

            return this.File(filePath, JsMimeType);
        }

        /// <summary>
        /// Determines whether a path resolves to a location inside the given folder
        /// </summary>
        /// <param name="folder">the base folder</param>
        /// <param name="path">the path to check</param>
        /// <returns>true if the path lies inside the folder</returns>
        private static bool IsWithinFolder(string folder, string path)
        {
            // The trailing separator is forced so a sibling such as "Decisions2" cannot pass as
            // inside "Decisions"; without it the prefix test would accept it.
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            // GetFullPath has already resolved any ".." segments, so a service name like "../x"
            // lands outside the root and fails here.
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
