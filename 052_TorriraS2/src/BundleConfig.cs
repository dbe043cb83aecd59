/*
 * Registers five script bundles, each wrapping one same-named JavaScript file at the site root,
 * using plain Bundle, which applies no minification transform, so files are served as-is.
 */
using System.Web.Optimization;

namespace Torrira.S2
{
    public class BundleConfig
    {
        public static void RegisterBundles(BundleCollection bundles)
        {
            bundles.Add(new Bundle("~/runtimeChunk").Include("~/runtimeChunk.js"));
            bundles.Add(new Bundle("~/utilityVendor").Include("~/utilityVendor.js"));
            bundles.Add(new Bundle("~/reactVendor").Include("~/reactVendor.js"));
            bundles.Add(new Bundle("~/genericVendor").Include("~/genericVendor.js"));
            bundles.Add(new Bundle("~/main").Include("~/main.js"));
        }
    }
}
