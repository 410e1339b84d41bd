// Stand-in for System.Web.Optimization (Microsoft.AspNet.Web.Optimization, not served by the
// registry): bundles are named lists of files; the renderers write one script or link tag a file
// of the bundle (no minifying or joining), and a plain path is written as one tag.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Hosting;

namespace System.Web.Optimization
{
    public class Bundle
    {
        private readonly List<string> files = new List<string>();

        public Bundle(string virtualPath)
        {
            Path = virtualPath;
        }

        public string Path { get; private set; }

        public virtual Bundle Include(params string[] virtualPaths)
        {
            // Paths are stored exactly as given, unlike System.Web.Optimization, whose Include
            // expands the {version} and * wildcards; here such a pattern is kept and later
            // rendered as a literal tag.
            files.AddRange(virtualPaths);
            return this;
        }

        public virtual Bundle IncludeDirectory(string directoryVirtualPath, string searchPattern)
        {
            string folder = HostingEnvironment.IsHosted ? HostingEnvironment.MapPath(directoryVirtualPath) : null;
            if (folder != null && Directory.Exists(folder))
                foreach (string file in Directory.GetFiles(folder, searchPattern).OrderBy(f => f))
                    files.Add(directoryVirtualPath.TrimEnd('/') + "/" + System.IO.Path.GetFileName(file));
            return this;
        }

        /// <summary>The virtual paths of the bundle's files, in the order they were included.</summary>
        public IEnumerable<string> Files { get { return files; } }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath) { }
    }

    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath) { }
    }

    public class BundleCollection : List<Bundle>
    {
        public Bundle GetBundleFor(string virtualPath)
        {
            return this.FirstOrDefault(b => string.Equals(b.Path, virtualPath, StringComparison.OrdinalIgnoreCase));
        }
    }

    public static class BundleTable
    {
        private static readonly BundleCollection bundles = new BundleCollection();

        public static BundleCollection Bundles { get { return bundles; } }
    }

    public static class Scripts
    {
        public static IHtmlString Render(params string[] paths)
        {
            return Renderer.Render(paths, "<script src=\"{0}\"></script>");
        }
    }

    public static class Styles
    {
        public static IHtmlString Render(params string[] paths)
        {
            return Renderer.Render(paths, "<link href=\"{0}\" rel=\"stylesheet\"/>");
        }
    }

    internal static class Renderer
    {
        public static IHtmlString Render(string[] paths, string tag)
        {
            var html = new StringBuilder();
            foreach (string path in paths)
            {
                Bundle bundle = BundleTable.Bundles.GetBundleFor(path);
                foreach (string file in bundle != null ? bundle.Files : new[] { path })
                    html.AppendLine(string.Format(tag, HttpUtility.HtmlAttributeEncode(ToAbsolute(file))));
            }
            return new HtmlString(html.ToString());
        }

        private static string ToAbsolute(string path)
        {
            return path.StartsWith("~") && HostingEnvironment.IsHosted ? VirtualPathUtility.ToAbsolute(path) : path;
        }
    }
}
