/*
 * Registers one jQuery script bundle and one site stylesheet bundle with the given collection for
 * ASP.NET bundling and optimization.
 */
using System.Web;
using System.Web.Optimization;

namespace Evsano.WebAPI
{
    public class BundleConfig
    {
        // For more information on bundling, visit http://go.microsoft.com/fwlink/?LinkId=301862
        public static void RegisterBundles(BundleCollection bundles)
        {
            // The {version} token lets one include pattern match whichever versioned jQuery file
            // is in the Scripts folder.
            bundles.Add(new ScriptBundle("~/bundles/jquery").Include(
                        "~/Scripts/jquery-{version}.js"));

            bundles.Add(new StyleBundle("~/Content/css").Include(
                        "~/Content/site.css"));
        }
    }
}
