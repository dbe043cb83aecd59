// Stand-in for System.Web.Optimization, which no registry serves: the members that the suite calls.
// Bundles are not joined or minified; each renders one tag per file, in the order the files were
// included, a wildcard taking the matching files of its folder sorted by name.
using System;
using System.Collections;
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
            files.AddRange(virtualPaths);
            return this;
        }

        /// <summary>The virtual paths of the bundle's files, wildcards expanded.</summary>
        public IEnumerable<string> Files()
        {
            foreach (string file in files)
            {
                if (file.IndexOf('*') < 0)
                {
                    yield return file;
                    continue;
                }
                int slash = file.LastIndexOf('/');
                string folder = file.Substring(0, slash);
                string physical = HostingEnvironment.MapPath(folder);
                if (physical == null || !Directory.Exists(physical))
                    continue;
                // Every file matching the pattern is taken, ordered by name alone. The real
                // library also leaves out files on its ignore list, such as *.intellisense.js and
                // *-vsdoc.js, and moves known files such as jquery.js or reset.css to the front.
                foreach (string name in Directory.GetFiles(physical, file.Substring(slash + 1)).Select(System.IO.Path.GetFileName).OrderBy(n => n, StringComparer.OrdinalIgnoreCase))
                    yield return folder + "/" + name;
            }
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath) { }
    }

    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath) { }
    }

    public class BundleCollection : IEnumerable<Bundle>
    {
        private readonly List<Bundle> bundles = new List<Bundle>();

        public void Add(Bundle bundle)
        {
            bundles.RemoveAll(b => string.Equals(b.Path, bundle.Path, StringComparison.OrdinalIgnoreCase));
            bundles.Add(bundle);
        }

        public Bundle GetBundleFor(string virtualPath)
        {
            return bundles.FirstOrDefault(b => string.Equals(b.Path, virtualPath, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator<Bundle> GetEnumerator() { return bundles.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public static class BundleTable
    {
        private static readonly BundleCollection bundles = new BundleCollection();

        public static BundleCollection Bundles { get { return bundles; } }

        internal static IHtmlString Render(string format, string[] paths)
        {
            var html = new StringBuilder();
            foreach (string path in paths)
            {
                Bundle bundle = bundles.GetBundleFor(path);
                foreach (string file in bundle != null ? bundle.Files() : new[] { path })
                {
                    string url = file.StartsWith("~/", StringComparison.Ordinal) && HttpRuntime.AppDomainAppVirtualPath != null ? VirtualPathUtility.ToAbsolute(file) : file;
                    html.AppendFormat(format, HttpUtility.HtmlAttributeEncode(url)).AppendLine();
                }
            }
            return new HtmlString(html.ToString());
        }
    }

    public static class Scripts
    {
        public static IHtmlString Render(params string[] paths)
        {
            return BundleTable.Render("<script src=\"{0}\"></script>", paths);
        }
    }

    public static class Styles
    {
        public static IHtmlString Render(params string[] paths)
        {
            return BundleTable.Render("<link href=\"{0}\" rel=\"stylesheet\"/>", paths);
        }
    }
}
